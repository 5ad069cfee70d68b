/*
 * Collects the game's static settings in one place: stages per difficulty, remote and store
 * address strings for iOS and Android, the share message, the PlayerPrefs key names and the
 * Difficulty enum. The stage keys are format strings whose {0} takes a stage id, so stage 21 is
 * stored under STAGE_RELEASE_21. Every field is static and not readonly, so any code can change it
 * at runtime.
 */
using UnityEngine;

/// <summary>
/// DIFFICULTY_STAGE_COUNT sets how many ids each difficulty spans. With 20, Difficulty d covers ids
/// d*20+1 to d*20+20, and the six levels before COUNT give 120 ids in all.
/// </summary>
public class Config : MonoBehaviour {

	// ステージ数
	public static int DIFFICULTY_STAGE_COUNT = 20;

	// 端末からおすすめ数
	public static int REVIEW_TOP_COUNT = 5;

    public static string IOS_AD_RATE_URL = "http://www.apps.example/apps/hockey/ad_ratio.json";
    public static string ANDROID_AD_RATE_URL = "http://www.apps.example/apps/hockey_android/ad_ratio.json";

    // 審査モードフラグ
    public static string IOS_REVIEW_MODE_URL = "http://www.apps.example/apps/hockey/mode.txt";
    public static string ANDROID_REVIEW_MODE_URL = "http://www.apps.example/apps/hockey_android/mode.txt";

    public static string IOS_STORE_URL = "http://short.example/ios-store";
    public static string ANDROID_STORE_URL = "http://short.example/android-store";

    // SNSメッセージ
    public static string SNS_MESSAGE = "クリアできない！これできる人いる？\n「AI hockey‐ホッケーゲーム‐」\n#AIhockey \n";

    public static string IOS_APP_BANNER_URL = "https://short.example/ios-banner";
    public static string ANDROID_APP_BANNER_URL = "https://short.example/android-banner";

	/////////////////////////////////////////////////
	// ユーザー保存
	//////////////////////////////////////////////////
	
	/// <summary>保存情報管理キー</summary>
	public static string KEY_SOUND_FLG		= "KEY_SOUND_FLG";

	/// <summary>保存情報管理キー</summary>
	public static string KEY_STAGE_RELEASE	= "STAGE_RELEASE_{0}";
	
	/// <summary>保存情報管理キー KEY_STAGE_CLEAR</summary>	
	public static string KEY_STAGE_CLEAR	= "STAGE_CLEAR_{0}";

	/// <summary>保存情報管理キー</summary>	
	public static string TOPVIEW_COUNT	= "TOPVIEW_COUNT";

	/// <summary>保存情報管理キー</summary>	
	public static string REVIEW	= "REVIEW";

	//////////////////////////////////////////////////
	// 難易度
	//////////////////////////////////////////////////
	public enum Difficulty {
        /** 楽勝 */
        EASY        = 0,
        /** 中くらい */
        NOMAL       = 1,
        /** 神スペック */
        HARD        = 2,
        /** 鬼 */
        SUPER       = 3,
        /** やナバイ */
        SUPECIL     = 4,
        /** 神 */
        GOD         = 5,
        /** 最大数 */
        COUNT,
    }

}
