/*
 * Creates and moves the two paddles. Init picks the prefabs, places the player's paddle at y −305
 * and the enemy's at +305, and hands them to GameSceneController and the play view. During Play,
 * FixedUpdate moves the player's paddle to the pointer's x within m_targetPanel and keeps its y,
 * depth and rotation fixed.
 */
using UnityEngine;

public class RacketController : MonoBehaviour {
	[SerializeField]
	private Camera m_camera;
	[SerializeField]
	private GameObject m_targetPanel;
	
	[SerializeField]
	private GameStateViewPlay playView;
	
	public GameObject[] playerPads;
	public GameObject[] enemyPads;
	
	GameObject playerPad;
	GameObject enemyPad;
	public void Init(int player, int enemy){
		
		NGUITools.DestroyChildren(transform);
		
		// The indices are 1-based: a value of 1 picks element 0.
		playerPad = Instantiate(playerPads[player-1]);
		playerPad.transform.SetParent(transform);
		playerPad.transform.localScale = new Vector3(1,1,1);
		playerPad.transform.localPosition = new Vector3(0,-305,0);
		SingletonMono<GameSceneController>.instance.playerPad = playerPad;
		
		
		enemyPad = Instantiate(enemyPads[enemy-1]);
		enemyPad.transform.SetParent(transform);
		enemyPad.transform.localScale = new Vector3(1,1,1);
		enemyPad.transform.localPosition = new Vector3(0,305,0);
		playView.EnemyRackert = enemyPad;
	}
	
	void FixedUpdate() {
		if(SingletonMono<GameSceneController>.instance.nowGameState != GameSceneController.GameState.Play || playerPad == null){
			return;
		}
		
		Vector3 v = m_camera.ScreenToWorldPoint(Input.mousePosition);
		// Converts the pointer from screen space to the panel's local space. Only x is kept; y and
		// z are overwritten below.
		Vector3 pos = m_targetPanel.transform.InverseTransformPoint(v);
		pos.y = -305;
		pos.z = 0;
		
		playerPad.transform.parent = m_targetPanel.transform;
		playerPad.transform.localPosition = pos;
		playerPad.transform.localRotation = Quaternion.identity;
	}
}
