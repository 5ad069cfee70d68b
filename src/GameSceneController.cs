/*
 * Runs the match scene as a state machine over GameState. SetGameState activates the one view
 * object for the new state, hands its IGameStateView.GameUpdate to Update, and calls its Init with
 * an optional parameter. Awake starts in Init. The class also holds scene data that other scripts
 * read, such as stageData, playerPad and adTapScreen. It also updates the header stars and curve
 * text and handles the retry and ad buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneController : SingletonMono<GameSceneController> {
	public enum GameState: int{
		Init,
		Ready,
		Play,
		Judge,
		End,
		/// <summary>
		/// Count sizes gameStateView, so each state indexes its own view slot.
		/// </summary>
		Count,
	}
	
	/// <summary>
	/// Points that win a match. The header shows two stars per side; index matches point count.
	/// </summary>
	public const int MaxPoint = 2;
	private const int HeaderMaxPoint = 2;
	
	[SerializeField] private GameObject[] gameStateView = new GameObject[(int)GameState.Count];
	
	[SerializeField] private UISprite[] HeaderPointPlyer;
	[SerializeField] private UISprite[] HeaderPointEnemy;
	[SerializeField] private UILabel curveLabel;
	
	public GameState nowGameState;
	public MasterStageData masterStageData;
	
	[HideInInspector]
	public MasterStageData.StageData stageData = new MasterStageData.StageData();
	
	[HideInInspector]
	public IList <GameObject> balls;
	
	public GameObject adTapScreen;
	
	public GameObject playerPad;
	
	private System.Action GameUpdate;
	
	void Awake(){
		SetGameState(GameState.Init);
	}
	
	// Update is called once per frame
	void Update () {
		if(GameUpdate != null){
			GameUpdate();
		}
	}
	
	/// <summary>
	/// Null view slots are skipped. If the new state's view has no IGameStateView, GameUpdate keeps
	/// the previous state's delegate.
	/// </summary>
	public void SetGameState(GameState state, object param = null){
		nowGameState = state;
		
		//とりあえず全てを非表示
		for(int index=0;index < gameStateView.Length; index++){
			if(gameStateView[index] == null){continue;}
			if(index == (int)state){
			gameStateView[index].SetActive(true);
				
			}else{
			gameStateView[index].SetActive(false);	
			}
		}
		
		//見えてるものの更新処理登録
		if(gameStateView[(int)state] != null){
		var stateView = gameStateView[(int)state].GetComponent<IGameStateView>();
		if(stateView != null){
			GameUpdate = stateView.GameUpdate;
			stateView.Init(param);
		}
		}
	}
	
	//ボールを打つタイミングを教えてくれる
	public bool IsTouchScreen(){
		// True while any finger touches the screen, but for the mouse only on the frame the button
		// goes down.
		return Input.touchCount > 0 || Input.GetMouseButtonDown(0);
	}
	
	//ヘッダーのポイント表示更新
	public void RefreshHeaderPoint(){
		for(int index=0; index< HeaderMaxPoint; index++){
			// Star index i is lit when the score is at least i+1. A score of 1 lights the first
			// star and leaves the second off.
			HeaderPointPlyer[index].spriteName    = ((index + 1) <= SingletonMono<User>.instance.point_player ? "star_on" : "star_off");
			HeaderPointEnemy[index].spriteName    = ((index + 1) <= SingletonMono<User>.instance.point_enemy  ? "star_on" : "star_off");
		}
	}
	
	//カーブ時のテキスト表示
	public void ShowCurveText(string text){
		curveLabel.text = text;
		curveLabel.gameObject.SetActive(true);
		// The label hides itself again 0.5 s later.
		SingletonMono<CoroutineUtil>.instance.CallWaitForSeconds(0.5f,()=>{
			curveLabel.gameObject.SetActive(false);
		});
	}
	
	public void OnTopButtonHandler(){
		Application.LoadLevel("Boot");
	}
	
	public void OnRetryButtonHandler(){
		SingletonMono<AdMobManager>.instance.ShowInterstitial();
		SingletonMono<CoroutineUtil>.instance.CallWaitForSeconds(0.6f,()=>{
			 // ShowRectAngle runs 0.6 s after the interstitial is shown, and it only displays an
			 // ad on every fifth call.
			 SingletonMono<AdManager>.instance.ShowRectAngle();
		});
		SetGameState(GameState.Init);
	}
	
	public void OnBigBannerCloseHandler(){
		// Closes both the play rectangle and the result rectangle, whichever is showing.
		SingletonMono<AdManager>.instance.HideRectangle();
		SingletonMono<AdManager>.instance.HideResultRectangle();
	}
}
