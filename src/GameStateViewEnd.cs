/*
 * Runs the end-of-game result screen. Init hides the listed views, switches ad placements and
 * picks the win or lose presentation from a bool param. On a win it stores the stage clear,
 * unlocks stages and starts a 5-second wait: Refresh locks the buttons and shows the wait wall,
 * and GameUpdate fills the slider and plays a sound about once a second until the wait ends. The
 * next button then moves the stage or difficulty forward after a win and reloads the main scene.
 * The share button posts through SNSUtil.
 */
using UnityEngine;

public class GameStateViewEnd : MonoBehaviour, IGameStateView {
	// 指定ビュー非表示
	[SerializeField]
	private GameObject[] hideViews;

	// 勝ったビュー
	[SerializeField]
	private GameObject WinGameObject;

	// 負けたビュー
	[SerializeField]
	private GameObject LoseGameObject;

	// 待ち状態か
	[SerializeField]
	private GameObject waitWall;
	/// <summary>
	/// Filled from 0 to 1 across the wait period by GameUpdate.
	/// </summary>
	[SerializeField]
	private UISlider slider;

	[SerializeField]
	private TweenAlpha tweenAlpha;

	public UIButton nextButton;
	public UIButton topButton;
	public UIButton shareButton;

	//false:負けた true:勝った
	private bool victoryOrDefeat;
	/// <summary>
	/// Time.time at Init; the wait progress is measured from it.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Time of the last repeating wait sound, reset each time it plays.
	/// </summary>
	private float seTime;
	/// <summary>
	/// True only while the post-win wait runs; Refresh reads it to lock or unlock the buttons and
	/// the wait wall.
	/// </summary>
	private bool waitFlag;
	private const float waitTime = 5f;
	private const float seWaitTime = 1f;

	// 初期化
	public void Init(object param) {
		// ビューの非表示
		foreach (var v in hideViews) {
			v.SetActive(false);
		}
		// 勝利負けビューの非表示
		WinGameObject.SetActive(false);
		LoseGameObject.SetActive(false);

		slider.value = 0;

		startTime = Time.time;

		seTime = Time.time;

		// 画面下ティッカー広告の非表示
		SingletonMono<AdManager>.instance.HideBanner();
		// リザルト表示用に表示
		SingletonMono<AdManager>.instance.ShowResultBanner();

		SingletonMono<AdManager>.instance.ShowResultRectAngle();

		// インタースティシャルを表示
		SingletonMono<AdMobManager>.instance.ShowInterstitial();

		// With a null param, victoryOrDefeat and waitFlag keep their previous values, neither
		// result view is shown, and Refresh still applies waitFlag.
		if (param != null) {
			//ゲームから引数もらう
			victoryOrDefeat = (bool)param;
			// A win stores the clear and runs NextLevelRelease before switching views; setting
			// waitFlag starts the locked countdown.
			if(victoryOrDefeat)
			{
				//勝った時
				SingletonMono<SoundManager>.instance.SEPlay(4);
				//クリア状況プリファレンス保存
				PPPlayerPrefs.SetStageClear(SingletonMono<User>.instance.stage_id);
				//次ステージ解放判定
				NextLevelRelease();
				WinGameObject.SetActive(true);
				LoseGameObject.SetActive(false);
				nextButton.normalSprite = "btn_next";
				tweenAlpha.gameObject.SetActive(true);
				tweenAlpha.Play(true);
				waitFlag = true;
			}
			else
			{
				//負けた時
				SingletonMono<SoundManager>.instance.SEPlay(5);
				WinGameObject.SetActive(false);
				LoseGameObject.SetActive(true);
				// A loss reuses the next button as retry with no wait; OnNextButtonHandler leaves
				// the stage unchanged, so the reload replays it.
				nextButton.normalSprite = "btn_retry";
				waitFlag = false;
			}
		}
		Refresh();
	}
	/// <summary>
	/// Applies waitFlag to all three buttons and the wait wall. It also turns the nextButton
	/// component off during the wait. It is called at the end of Init and once more when the wait
	/// ends.
	/// </summary>
	private void Refresh() {
		nextButton.enabled = !waitFlag;
		if (waitFlag) {
			nextButton.SetState(UIButtonColor.State.Disabled, false);
			topButton.SetState(UIButtonColor.State.Disabled, false);
			shareButton.SetState(UIButtonColor.State.Disabled, false);
			waitWall.SetActive(true);
		} else {
			// 押せる
			nextButton.SetState(UIButtonColor.State.Normal, false);
			topButton.SetState(UIButtonColor.State.Normal, false);
			shareButton.SetState(UIButtonColor.State.Normal, false);
			waitWall.SetActive(false);
		}
	}

	// 更新
	public void GameUpdate() {
		if (waitFlag) {
			// For example, 2.5 s after Init the slider shows 0.5; once t reaches 5 the else branch
			// ends the wait.
			var t = Time.time - startTime;
			if (t < waitTime) {
				slider.value = t / waitTime;
				t = Time.time - seTime;
				// The first sound plays just over 1 s in, and seTime then restarts the count, so
				// it plays about four times during the wait.
				if (t > seWaitTime) {
					seTime = Time.time;
					SingletonMono<SoundManager>.instance.SEPlay(7);
				}
			} else {
				// Clearing waitFlag means this branch runs only once; Refresh then unlocks the
				// buttons.
				waitFlag = false;
				tweenAlpha.gameObject.SetActive(false);
				Refresh();
			}
		}

		//広告消す
		SingletonMono<AdManager>.instance.HideRectangle();
	}

	//クリアしていたら次ステージ解放
	public void NextLevelRelease(){
		//debugstateの時には解放しない
		if(SingletonMono<DebugModeController>.instance.isDebugMode)
		{
			// In debug mode nothing is unlocked and nothing is saved.
			return;			
		}
		
		//全部解放済み
		if(SingletonMono<User>.instance.stage_number>=Config.DIFFICULTY_STAGE_COUNT&&SingletonMono<User>.instance.difficulty>=Config.Difficulty.GOD){
			Debug.Log("すべて解放済み");
			return;
		}

		int c = 0;

		//15個クリアしていたらHARDを解放（41-60ステージの15つ目が完了したか）
		for(int i = 41; i<61; i++){
			if(PPPlayerPrefs.GetStageRelease(i)){
				c++;
			}
		}
		if(c>=15){
			PPPlayerPrefs.SetStageRelease(61);		
		}

		c = 0;
		//15個クリアしていたらEXTRAを解放（61-80ステージの15つ目が完了したか）
		for(int i = 61; i<81; i++){
			if(PPPlayerPrefs.GetStageRelease(i)){
				c++;
			}
		}
		if(c>=15){
			PPPlayerPrefs.SetStageRelease(81);		
		}

		//15個クリアしていたらGODを解放（81-100ステージの15つ目が完了したか）
		c = 0;
		for(int i = 81; i<101; i++){
			if(PPPlayerPrefs.GetStageRelease(i)){
				c++;
			}
		}
		if(c>=15){
			PPPlayerPrefs.SetStageRelease(101);		
		}

		//次をひらく
		PPPlayerPrefs.SetStageRelease(SingletonMono<User>.instance.stage_id + 1);

		//終了時にセーブする
		PlayerPrefs.Save();
		
		// PlayerPrefs.Save above writes every release flag set in this method; the log names the
		// id just released.
		Debug.Log(SingletonMono<User>.instance.stage_id + 1 + "を解放");
	}
	
	// 次へボタ
	public void OnNextButtonHandler() {
		// Only stage_number and difficulty change here. At stage_number >= DIFFICULTY_STAGE_COUNT
		// below GOD, difficulty increments and stage_number resets to 1. Below the count,
		// stage_number increments.
		SingletonMono<SoundManager>.instance.SEPlay(0);
		//勝利時はステージ番号を進める
		if (victoryOrDefeat){
			//難易度の最終ステージクリア時は次の難易度に移行する処理
			if (SingletonMono<User>.instance.stage_number>=Config.DIFFICULTY_STAGE_COUNT && SingletonMono<User>.instance.difficulty>=Config.Difficulty.GOD){
				//最難関ステージはこれ以上進まない
			}else if(SingletonMono<User>.instance.stage_number>=Config.DIFFICULTY_STAGE_COUNT && SingletonMono<User>.instance.difficulty<Config.Difficulty.GOD){
				SingletonMono<User>.instance.difficulty++;
				SingletonMono<User>.instance.stage_number = 1;				
			}else if(SingletonMono<User>.instance.stage_number<Config.DIFFICULTY_STAGE_COUNT){
				SingletonMono<User>.instance.stage_number++;
			}
		}
		SingletonMono<AdManager>.instance.HideRectangle();
		SingletonMono<AdManager>.instance.HideResultRectangle();

		// ビューの表示
		foreach (var v in hideViews) {
			// Shows the views again that Init hid, before the scene reloads.
			v.SetActive(true);
		}
		// シーン遷移
		Application.LoadLevel((int)Define.SCENE_MAIN);
	}

	// シェアボタン
	public void OnShareButtonHandler() {
		// Plays the button sound, then opens the Twitter share.
		SingletonMono<SoundManager>.instance.SEPlay(0);
		SNSUtil.TwitterShare();
	}
}
