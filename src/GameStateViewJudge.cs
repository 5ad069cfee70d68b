/*
 * Round-result view: Init credits a point to one side based on the string param, plays a sound,
 * refreshes the player's stars and the header, and shows an ad only while neither side has reached
 * MaxPoint. A tap then moves the game to End, passing true when the player reached MaxPoint and
 * false when the enemy did, or otherwise back to Ready for another round.
 */
using UnityEngine;

public class GameStateViewJudge : MonoBehaviour, IGameStateView {

	[SerializeField]
	GameObject PointGetPlyer;
	[SerializeField]
	GameObject PointGetEnemy;

	[SerializeField]
	UISprite[] PlayerPoint;


	GameSceneController game;

	#region IGameStateView implementation

	public void Init (object param)
	{
		game = SingletonMono<GameSceneController>.instance;

		PointGetPlyer.SetActive (false);
		PointGetEnemy.SetActive (false);

		if ( param != null ) {

			string winner = (string)param;
			// A param of "Enemy" adds to point_player, and any other non-null string adds to
			// point_enemy.
			if ( winner == "Enemy" ) {

				Debug.Log ("味方ポイント追加");

				SingletonMono<SoundManager>.instance.SEPlay (2);

				SingletonMono<User>.instance.point_player++;
				PointGetPlyer.SetActive (true);

				int i = 1;
				// Star i is 1-based and lights when i <= point_player, so 2 points across 3
				// sprites gives on, on, off.
				foreach ( UISprite sprite in PlayerPoint ) {

					sprite.ChangeSprite( i <= SingletonMono<User>.instance.point_player ? "star_on" : "star_off" );
					i++;
				}

			} else {

				Debug.Log ("敵ポイント追加");

				SingletonMono<SoundManager>.instance.SEPlay (3);

				SingletonMono<User>.instance.point_enemy++;
				PointGetEnemy.SetActive (true);

			}

			game.RefreshHeaderPoint ();
		}
		
		if ( SingletonMono<User>.instance.point_player >= GameSceneController.MaxPoint ) {
			
		} else if ( SingletonMono<User>.instance.point_enemy >= GameSceneController.MaxPoint ) {
			
		} else {

			SingletonMono<AdManager>.instance.ShowRectAngle ();
		}

	}




	public void GameUpdate ()
	{

	}

	public void OnWindoeTap ()
	{

		if ( SingletonMono<DebugModeController>.instance.isDebugMode ) {

			Application.LoadLevel( 2 );
		}

		if ( SingletonMono<User>.instance.point_player >= GameSceneController.MaxPoint ) {

			game.SetGameState ( GameSceneController.GameState.End, true );

		} else if ( SingletonMono<User>.instance.point_enemy >= GameSceneController.MaxPoint ) {
			
			game.SetGameState ( GameSceneController.GameState.End, false );

		} else {

			game.SetGameState ( GameSceneController.GameState.Ready );

		}
	}

	#endregion


}
