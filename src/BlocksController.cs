/*
 * Builds the rows of blocks for both sides from the stage data. Init copies the first two player
 * and enemy row counts from GameSceneController.stageData. Each rows array therefore needs at
 * least two entries, and any further rows keep 0 blocks. CreateStageBlocks then clears each row
 * and fills it with that many block prefabs, each sized to an even share of gameViewSprite's
 * width. Each row's UIGrid then lays the blocks out.
 */
using UnityEngine;

public class BlocksController : MonoBehaviour {
	
	public GameObject blockPrefab_P;
	public GameObject blockPrefab_E;
	
	public GameObject[] playerRows;
	public GameObject[] enemyRows;
	
	private int[] playerRowDatas;
	private int[] enemyRowDatas;
	
	public UITexture gameViewSprite;
	
	private MasterStageData.StageData stageData;
	
	public void Init(){
		playerRowDatas = new int[playerRows.Length];
		enemyRowDatas = new int[enemyRows.Length];
		stageData = SingletonMono<GameSceneController>.instance.stageData;
		playerRowDatas[0] = stageData.p_block_1;
		playerRowDatas[1] = stageData.p_block_2;
		enemyRowDatas[0] = stageData.e_block_1;
		enemyRowDatas[1] = stageData.e_block_2;
	}
	
	public void CreateStageBlocks(){
		create(playerRows, playerRowDatas,true);
		create(enemyRows, enemyRowDatas,false);
	}
	
	private void create(GameObject[] rows,int[] rowDatas,bool isPlayer){
		for(int row=0;row<rows.Length;row++){
			NGUITools.DestroyChildren(rows[row].transform);
			// A 3-unit gap is cut from each sprite unless the row holds a single block, which then
			// spans its full cell.
			int margin = rowDatas[row] != 1 ? 3 : 0;
			// A count of 0 means no blocks, and it also avoids dividing by zero. For a 600-wide
			// view with 4 blocks each is 150, sprite 147, cell 150.
			int width = rowDatas[row] == 0 ? 0 : gameViewSprite.width / rowDatas[row];
			
			for(int index=0; index<rowDatas[row]; index++){
				GameObject go = Instantiate(isPlayer ? blockPrefab_P : blockPrefab_E);
				
				go.transform.SetParent(rows[row].transform);
				
				go.transform.localScale = Vector3.one;
				
				UISprite sprite = go.GetComponent<UISprite>();
				sprite.width = width - margin;
			}
			UIGrid grid = rows[row].GetComponent<UIGrid>();
			// The cell takes the full share while the sprite is narrower, which leaves the gap
			// between blocks. Reposition applies the layout at once.
			grid.cellWidth = width;
			grid.repositionNow = true;
			grid.Reposition();
		}
	}
}
