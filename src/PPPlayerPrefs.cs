/*
 * Wraps PlayerPrefs for stage progress. Each stage id has a release key and a clear key built from
 * Config formats, and setting either stores 1. Awake seeds first-run defaults only when stage 1 is
 * not yet released: it turns sound on and releases stages 1, 2, 3, 21 and 41. GetScore and
 * GetStageNotClearLevel scan ids 1 through 120, which is 20 stages times 6 difficulties.
 */
using UnityEngine;

public class PPPlayerPrefs : MonoBehaviour {


	// Use this for initialization
	void Awake() {
		// 初期化
		if(!PPPlayerPrefs.GetStageRelease(1)){
            
            // ユーザー
            PlayerPrefs.SetInt(Config.KEY_SOUND_FLG, 1);
        
            // ステージ解放
            PPPlayerPrefs.SetStageRelease( (Config.DIFFICULTY_STAGE_COUNT * 0) + 1);
            PPPlayerPrefs.SetStageRelease( (Config.DIFFICULTY_STAGE_COUNT * 0) + 2);
            PPPlayerPrefs.SetStageRelease( (Config.DIFFICULTY_STAGE_COUNT * 0) + 3);
            PPPlayerPrefs.SetStageRelease( (Config.DIFFICULTY_STAGE_COUNT * 1) + 1);
            PPPlayerPrefs.SetStageRelease( (Config.DIFFICULTY_STAGE_COUNT * 2) + 1);
		
		    PlayerPrefs.Save();

        }
	}

	// KEY_STAGE_RELEASE
	static public void SetStageRelease(int stageID) {
		PlayerPrefs.SetInt(string.Format(Config.KEY_STAGE_RELEASE, stageID), 1);
		PlayerPrefs.Save();
	}

	static public bool GetStageRelease(int stageID) {
		// A missing key reads as 0, so any stage never stored reports as not released.
		return PlayerPrefs.GetInt(string.Format(Config.KEY_STAGE_RELEASE, stageID)) == 1;
	}
	
	// KEY_STAGE_CLEAR
	static public void SetStageClear(int stageID) {
		PlayerPrefs.SetInt(string.Format(Config.KEY_STAGE_CLEAR, stageID), 1);
		PlayerPrefs.Save();
	}



	static public bool GetStageClear(int stageID) {
		return PlayerPrefs.GetInt(string.Format(Config.KEY_STAGE_CLEAR, stageID)) == 1;
	}

    static public int GetScore()
    {
        int score = 0;

        // ステージをクリアしたら1点
        for (int i = 1; i <= Config.DIFFICULTY_STAGE_COUNT * (int)Config.Difficulty.COUNT; i++)
        {
            // Counts each cleared id once, so the score ranges from 0 to 120.
            if (PPPlayerPrefs.GetStageClear(i) == true)
            {
                score++;
            }
        }
        return score;
    }

    /// <summary>
    /// クリアしていない最初のステージを取得する
    /// </summary>
    /// <returns></returns>
    static public int GetStageNotClearLevel()
    {
        // Stays 0 when every id from 1 to 120 is cleared; otherwise it becomes the lowest
        // uncleared id.
        int level = 0;
        for (int i = 1; i <= Config.DIFFICULTY_STAGE_COUNT * (int)Config.Difficulty.COUNT; i++)
        {
            if (!PPPlayerPrefs.GetStageClear(i))
            {
                level = i;
                break;
            }
        }

        return level;
    }
}
