using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stage master data: one row per stage id (1 to 120), shipped as MasterStageData.csv.
/// </summary>
public class MasterStageData : ScriptableObject {
	public List<StageData> param = new List<StageData>();

	[Serializable]
	public class StageData {
		public int id;
		public int ball;
		public float speed;
		public int p_block_1;
		public int p_block_2;
		public int e_block_1;
		public int e_block_2;
		public int p_pad_size;
		public int e_pad_size;
		public float e_speed_min;
		public float e_speed_max;
		public float e_reflexes_min;
		public float e_reflexes_max;

		// 敵の今の速さと反応距離
		public float e_speed;
		public float enemy_reflexes;

		/// <summary>
		/// Draws the enemy's speed and reflexes anew between their minimum and maximum.
		/// </summary>
		public void RandumDataUpdate(){
			e_speed = UnityEngine.Random.Range(e_speed_min, e_speed_max);
			enemy_reflexes = UnityEngine.Random.Range(e_reflexes_min, e_reflexes_max);
		}
	}
}
