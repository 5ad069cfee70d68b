/*
 * Drives the ball's physics each fixed step during the Play state and reacts to hits on walls, the
 * player's paddle and the enemy's paddle. OnCollisionEnter records the hit and its tag, then
 * dispatches it. Limit then pins the vertical speed every step from that tag and the stage speed.
 * A hit on the player's paddle may add a sideways curve force, judged from how far the paddle
 * moves in the next 0.1 s. A hit on the paddle's Center child speeds the ball by _cleanHitPow
 * until the enemy returns it. Init must run first to find the Rigidbody.
 */
using UnityEngine;

public class Ball : MonoBehaviour {
	
	private Rigidbody _rigidbody;
	private Collision _collision;
	private GameObject RootUI;
	
	public bool isCleenHit = false;
	public bool isShoted = false;
	
	private Vector3 _curveVector;
	
	private string _tag;
	private float _cleanHitPow = 1.5f;
	
	private GameObject HitEffect;
	
	public void Init(){
		_rigidbody = gameObject.GetComponent<Rigidbody>();
		RootUI = GameObject.Find("RootUI");
		HitEffect = Resources.Load<GameObject>("HitEffect");
	}
	
	void FixedUpdate()
	{
		if(_rigidbody == null){return;}
		
		// Switch
		if(SingletonMono<GameSceneController>.instance.nowGameState != GameSceneController.GameState.Play){
			// Outside Play, the ball is held still every step rather than paused.
			_rigidbody.velocity = Vector3.zero;
			return;
		}
		
		if(isShoted == false){return;}
		
		if(_curveVector != Vector3.zero){
			_rigidbody.AddForce(_curveVector);
		}
		
		Limit();
	}
	
	private void Limit(){ 
		if(isCleenHit == true){
			// Clean hits keep rising at 1.5 times the stage speed. Otherwise Player sends the ball
			// up and Enemy sends it down; any other tag, such as Wall, leaves the y speed to the
			// physics.
			_rigidbody.velocity = new Vector3(_rigidbody.velocity.x,SingletonMono<GameSceneController>.instance.stageData.speed*_cleanHitPow,0);
			return;
		}
		
		if(_tag == "Player"){
			_rigidbody.velocity = new Vector3(_rigidbody.velocity.x,SingletonMono<GameSceneController>.instance.stageData.speed,0);
		}else if(_tag == "Enemy"){
			_rigidbody.velocity = new Vector3(_rigidbody.velocity.x,SingletonMono<GameSceneController>.instance.stageData.speed*-1,0);
		}
	}
	
	private void CleenHit(Collision collision){
		isCleenHit = true;
		SingletonMono<SoundManager>.instance.SEPlay(6);
		_rigidbody.velocity = new Vector3(_rigidbody.velocity.x,SingletonMono<GameSceneController>.instance.stageData.speed*_cleanHitPow,0);
		
		GameObject go = Instantiate(HitEffect);
		go.transform.parent = RootUI.transform;
		go.transform.position = collision.gameObject.transform.position;
		go.transform.localScale = new Vector3(0.65f,0.65f,0.65f);
		
		// The effect is removed after 2 s unless something has already destroyed it.
		SingletonMono<CoroutineUtil>.instance.CallWaitForSeconds(2,()=>{
			if(go != null){
				Destroy(go);
			}
		});
	}
	
	//プレイヤー
	private void OnPlayerCollisionExit(Collision collision){
		SingletonMono<SoundManager>.instance.SEBallPlay(1);
		_rigidbody.velocity = new Vector3(_rigidbody.velocity.x,SingletonMono<GameSceneController>.instance.stageData.speed,0);
		
		float oldX = SingletonMono<GameSceneController>.instance.playerPad.transform.localPosition.x;
		
		if(collision.transform.name == "Center"){
			CleenHit(collision);
		}
		
		//カーブの謎処理
		SingletonMono<CoroutineUtil>.instance.CallWaitForSeconds(0.1f,()=>{
			float afterX = SingletonMono<GameSceneController>.instance.playerPad.transform.localPosition.x;
			// The force opposes the paddle's sideways motion over 0.1 s, scaled by 1/100 and
			// capped at ±3. Moving the paddle from 0 to −250 gives 2.5, a Super Curve. Moving it
			// by +150 gives −1.5, a Curve. A size of 1 or less adds no curve.
			Vector3 sub = new Vector3(oldX-afterX,0,0)/100;
			sub = new Vector3(Mathf.Clamp(sub.x,-3f,3f),0,0);
			
			if(Mathf.Abs(sub.x) > 2.2){
				_curveVector = sub;
				SingletonMono<SoundManager>.instance.SEPlay(8);
				SingletonMono<GameSceneController>.instance.ShowCurveText("Super Curve！");
			}else if(Mathf.Abs(sub.x) > 1){
				_curveVector = sub;
				SingletonMono<SoundManager>.instance.SEPlay(8);
				SingletonMono<GameSceneController>.instance.ShowCurveText("Curve！");
			}
		});
	}
	
	//CPU
	private void OnEnemyCollisionExit(Collision collision){
		isCleenHit = false;
		SingletonMono<SoundManager>.instance.SEBallPlay(1);
		SingletonMono<GameSceneController>.instance.stageData.RandumDataUpdate();
		
		// Keeps at least 0.25 of sideways speed so the ball never comes back straight. An x speed
		// of exactly 0 becomes +0.25.
		if(Mathf.Abs(_rigidbody.velocity.x) < 0.25f){
			if(_rigidbody.velocity.x >= 0){
				_rigidbody.velocity = new Vector3(0.25f,_rigidbody.velocity.y,0);
			}else{
				_rigidbody.velocity = new Vector3(-0.25f,_rigidbody.velocity.y,0);
			}
		}
		
		_rigidbody.velocity = new Vector3(_rigidbody.velocity.x,SingletonMono<GameSceneController>.instance.stageData.speed*-1,0);
	}
	
	/*** Event ***/
	void OnCollisionEnter(Collision collision)
	{
		// Cleared on every contact, before the repeat check, so a curve lasts only until the next
		// collision.
		_curveVector = Vector3.zero;
		
		//同じやつに侵入したら、反応しない
		if(_collision != null){
			// Compares with the last Collision object seen. A match ends handling so the same
			// contact is not processed twice.
			if(_collision == collision){
				return;
			}
		}
		
		_collision = collision;
		_tag = collision.gameObject.tag;
		
		//左右の壁に衝突
		if(collision.gameObject.tag == "Wall"){
			SingletonMono<SoundManager>.instance.SEBallPlay(1);
			
			_rigidbody.velocity = new Vector3(_rigidbody.velocity.x * -1,_rigidbody.velocity.y,0);
		}
		
		//Playerに衝突
		if(collision.transform.gameObject.tag == "Player"){
			OnPlayerCollisionExit(collision);
		}
		
		//Enemyに衝突
		if(collision.transform.gameObject.tag == "Enemy"){
			OnEnemyCollisionExit(collision);
		}
	}
}
