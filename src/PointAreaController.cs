/*
 * Switches to the Judge state when the ball hits this area, passing the area's own tag as the
 * state parameter.
 */
using UnityEngine;

public class PointAreaController : MonoBehaviour {
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag == "Ball"){
			SingletonMono<GameSceneController>.instance.SetGameState(GameSceneController.GameState.Judge,gameObject.tag);
		}
	}
}
