/*
 * Ready phase: Init shows the how-to panel for stage ids 1 to 3, destroys the previous round's
 * balls, and creates stageData.ball new balls spread evenly across the game view. The start button
 * then switches the game to Play.
 */
using UnityEngine;


public class GameStateViewReady : MonoBehaviour , IGameStateView {
	
	public GameObject ballPrefab;
	public Transform ballsTransform;

	public UITexture gameView;

	GameSceneController game;

	public GameObject howtow;


	#region implemented abstract members of BaseView

	public void Init (object param)
	{

		game = SingletonMono<GameSceneController>.instance;

		if (game.stageData.id == 1 || game.stageData.id == 2 || game.stageData.id == 3)
		{
			howtow.SetActive(true);
		}
		else
		{
			howtow.SetActive(false);
		}

		// ボールをコントローラから削除
		if ( game.balls != null && game.balls.Count != 0 ) {
			for ( int i = 0 ; i < game.balls.Count ; i++ ) {
				Destroy ( game.balls[i] );
			}
		}

		// ボールをViewから削除
		ballsTransform.DestroyChildren ();

		// The capacity is set to the ball count, but the list starts empty and is filled by the
		// loop below; GameStateViewPlay later reads this list.
		game.balls = new System.Collections.Generic.List<GameObject>( game.stageData.ball );


		UIGrid grid = ballsTransform.GetComponent<UIGrid>();
		for ( int i = 0 ; i < game.stageData.ball ; i++ ) {

			GameObject ball = Instantiate(ballPrefab);
			ball.name = "Ball_" + i;
			ball.transform.parent = ballsTransform;
			ball.transform.localScale = Vector3.one;
			ball.GetComponent<Ball>().Init();

			game.balls.Add ( ball );

		}

		// A 600-wide view with 4 balls gives cells 150 wide.
		grid.cellWidth = gameView.width / game.stageData.ball;
		grid.repositionNow = true;
		grid.Reposition();


	}

	public void GameUpdate ()
	{

	}

	#endregion

	public void OnStartButton(){

		game.SetGameState ( GameSceneController.GameState.Play );

	}
}
