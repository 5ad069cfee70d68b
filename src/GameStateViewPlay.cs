/*
 * Play phase: Init measures the court height between TOP and BOTTOM and starts a coroutine that
 * releases the balls one per second. Each GameUpdate moves the enemy racket only along x. It heads
 * for the chosen ball when that ball is within enemy_reflexes of the court height, and otherwise
 * drifts back toward HomePosition.
 */
using UnityEngine;
using System.Collections;

public class GameStateViewPlay : MonoBehaviour, IGameStateView {

	[SerializeField]
	private Transform TOP;
	[SerializeField]
	private Transform BOTTOM;

	GameSceneController game;
	private readonly Vector3 HomePosition = new Vector3 ( 0 , 306 , 0 );

	[HideInInspector]
	public GameObject EnemyRackert;
	private float maxDistance;

	#region implemented abstract members of BaseView

	public void Init (object param)
	{
			
		game = SingletonMono<GameSceneController>.instance;

		maxDistance = Vector3.Distance( TOP.localPosition , BOTTOM.localPosition );

		base.StartCoroutine ( Shot() );

	}

	public void GameUpdate ()
	{

		// Enemy移動処理
		float d = 0;

		float distance = 0;
		GameObject target = null;
		for ( int i = 0 ; i < game.balls.Count ; i++ ) {

			// d is the racket's y minus the ball's y, and the ball with the smallest d becomes the
			// target.
			d = EnemyRackert.transform.localPosition.y - game.balls[i].transform.localPosition.y;

			if ( distance == 0 || distance > d ) {
				distance = d;
				target = game.balls[i];
			}
		}


		// For example, a court height of 600 with enemy_reflexes 0.5 makes the racket react once
		// the target is within 300 units.
		if ( distance < maxDistance * game.stageData.enemy_reflexes  ) {
			
			var v = target.transform.localPosition - EnemyRackert.transform.localPosition;
			v.Normalize();

			EnemyRackert.transform.localPosition = new Vector3( 
				EnemyRackert.transform.localPosition.x + v.x * game.stageData.e_speed ,
				EnemyRackert.transform.localPosition.y,
				EnemyRackert.transform.localPosition.z );  
			
			
			
		} else {
			
			var v = HomePosition - EnemyRackert.transform.localPosition;

			// The racket only moves home while it is more than one step away on x, so the final
			// step does not overshoot HomePosition.
			if ( Mathf.Abs ( v.x ) > game.stageData.e_speed ) {

				v.Normalize();

				EnemyRackert.transform.localPosition = new Vector3( 
				                                                   EnemyRackert.transform.localPosition.x + v.x * game.stageData.e_speed  ,
				                                                   EnemyRackert.transform.localPosition.y,
				                                                   EnemyRackert.transform.localPosition.z);  

			}
		}

	}

	public IEnumerator Shot () {

		int i = 0;
		while ( i < game.balls.Count ) {

			SingletonMono<SoundManager>.instance.SEPlay (1);

			// ballにゆっくり下方向へ落下する力を加える
			game.balls[i].GetComponent<Ball>().isShoted = true;
			game.balls[i].GetComponent<Rigidbody>().velocity = new Vector3( 0 , -0.5f , 0 ) ;
			
			// Balls are released in list order, one each second.
			yield return new WaitForSeconds( 1.0f );

			i++;

		}

		yield return null;
	}

	#endregion



}
