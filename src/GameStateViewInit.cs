/*
 * Prepares a stage before play. It starts the BGM and banner ad and zeroes both scores. It then
 * shows the difficulty and stage labels, takes stage data from master data by stage_id (or from
 * the debug controller) and sets up the rackets and blocks. For stage ids 1–3 the how-to view is
 * shown and the switch to Ready waits for OnHowtoClose.
 */
using UnityEngine;
using System.Linq;

public class GameStateViewInit : MonoBehaviour, IGameStateView {
	// ゲーム
	private GameSceneController game;

	[SerializeField]
	private BlocksController blocksController;

	// 難易度ラベル
	[SerializeField]
	private UILabel difficultyLabel;
	// レベルラベル
	[SerializeField]
	private UILabel levelLabel;

	// ラケットコントローラー
	[SerializeField]
	private RacketController racketController;

	//ハウトゥの記載されたビュー
	public GameObject howto;

	// 初期化
	public void Init(object param) {
		//BGM
		SingletonMono<SoundManager>.instance.BGMPlay(0);
		//画面下ティッカー広告の非表示
		SingletonMono<AdManager>.instance.HideBanner();
		//画面下ティッカー広告の表示
		SingletonMono<AdManager>.instance.ShowBanner();

		// ゲームのコントローラ
		game = SingletonMono<GameSceneController>.instance;
		
		// データの読み込み
		LoadData();

		//ステージが1~3ならハウトゥビューを表示
		if(SingletonMono<User>.instance.stage_id==1||SingletonMono<User>.instance.stage_id==2||SingletonMono<User>.instance.stage_id ==3)
		{
			// The game state is not changed here; the game stays in this state until the how-to is
			// closed.
			howto.SetActive(true);
		}
		else
		{
			// ポイント表示の更新
			game.RefreshHeaderPoint();

			// プレイ状態にする
			game.SetGameState(GameSceneController.GameState.Ready, null);
		}
	}

	// データの読み込み
	private void LoadData() {
		// ステージ設定
		difficultyLabel.text = SingletonMono<User>.instance.difficulty.ToString();

		levelLabel.text = SingletonMono<User>.instance.stage_id.ToString();

		//スコア
		SingletonMono<User>.instance.point_player = 0;
		// Scores are zeroed before RefreshHeaderPoint, so the header starts at 0 for both sides.
		SingletonMono<User>.instance.point_enemy = 0;	

		// ポイント表示の更新
		game.RefreshHeaderPoint();

		if(!SingletonMono<DebugModeController>.instance.isDebugMode){	
		// Picks the master entry whose id matches stage_id; debug mode uses the debug controller's
		// data instead.
		game.stageData = game.masterStageData.param
			.Where(data => data.id == SingletonMono<User>.instance.stage_id)
			.FirstOrDefault();
		}else{
		game.stageData = SingletonMono<DebugModeController>.instance.getDebugData();
		}

		// ラケットの初期化
		racketController.Init(game.stageData.p_pad_size, game.stageData.e_pad_size);
		// ブロックの初期化
		blocksController.Init();
		// ステージブロックの配置
		blocksController.CreateStageBlocks();
	}

	// 更新
	public void GameUpdate() {
	}
	//ハウトゥビューを消す
	public void OnHowtoClose(){
		// Makes the same Ready transition the other stages get directly in Init.
		howto.SetActive(false);

		// プレイ状態にする
		game.SetGameState(GameSceneController.GameState.Ready, null);
	}
}
