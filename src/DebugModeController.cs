/*
 * Keeps editable stage parameters for debug play, starting from the defaults below;
 * DebugModeSceneController changes them and sets isDebugMode. getDebugData copies the current
 * values into a new MasterStageData.StageData with id 999, so later edits here do not alter a
 * value already returned.
 */
using UnityEngine;

public class DebugModeController : SingletonMono<DebugModeController> {
    public bool isDebugMode;

    public int ball = 1;
    public float speed = 0.5f;
    public int p_block_1 = 2;
    public int p_block_2 = 1;
    public int e_block_1 = 10;
    public int e_block_2 = 5;
    public int p_pad_size = 1;
    public int e_pad_size = 2;
    public float e_speed_min = 10;
    public float e_speed_max = 10;
    public float e_reflexes_min = 0.35f;
    public float e_reflexes_max = 0.55f;

    public MasterStageData.StageData getDebugData(){
        MasterStageData.StageData data = new MasterStageData.StageData(){
            id = 999
            ,ball = ball
            ,speed = speed
            ,p_block_1 = p_block_1         
            ,p_block_2 = p_block_2 
            ,e_block_1 = e_block_1
            ,e_block_2 = e_block_2
            ,p_pad_size = p_pad_size
            ,e_pad_size = e_pad_size
            ,e_speed_min = e_speed_min
            ,e_speed_max = e_speed_max
            ,e_reflexes_min = e_reflexes_min
            ,e_reflexes_max = e_reflexes_max

        };

        return data;
    }



}
