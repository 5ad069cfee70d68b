/*
 * Holds the session's stage number, difficulty and both scores. stage_id combines the first two,
 * so HARD stage 4 gives 2*20+4 = 44. Init resets everything to stage 0 on EASY.
 */
using UnityEngine;

public class User : SingletonMono<User> {

	public int stage_id {
		get {
			return (int)difficulty * Config.DIFFICULTY_STAGE_COUNT + stage_number;
		}
	}

	public void Init() {

		// ステージ
		stage_number = 0;

		// 難易度
		difficulty = Config.Difficulty.EASY;

        // 得点
        point_player = 0;
        point_enemy = 0;
	}

	/// <summary> ステージ </summary>
	public int stage_number;

	/// <summary> 難易度 </summary>
	public Config.Difficulty difficulty;


    public int point_player;
    public int point_enemy;
}
