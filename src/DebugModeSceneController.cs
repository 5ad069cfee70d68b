/*
 * Drives the debug settings screen. Each child of cellParent is a row showing one
 * DebugModeController parameter, and each button handler changes one parameter and then redraws
 * every row. Row i is matched to its parameter only by position, both in names and in ViewUpdate's
 * switch, so rows, labels and handlers must stay in the same order. onGo sets debug mode and loads
 * the main scene, and onBack loads scene 0. All values live on the DebugModeController singleton,
 * not on this screen.
 */
using UnityEngine;

public class DebugModeSceneController : MonoBehaviour {


    /// <summary>
    /// Parent of the parameter rows; each row needs a UILabel on its first child, which ViewUpdate
    /// overwrites.
    /// </summary>
    public GameObject cellParent;
    /// <summary>
    /// Holds twelve label prefixes in ViewUpdate's order; if cellParent has more than twelve
    /// children, names[i] throws IndexOutOfRangeException on the thirteenth row.
    /// </summary>
    string[] names = new string[] {"ball : ","speed : ","p_block_1 : ","p_block_2 : ", "e_block_1 : ", "e_block_2 : ", "p_pad_size : ", "e_pad_size : ", "e_speed_min : ", "e_speed_max : ", "e_reflexes_min : ", "e_reflexes_max : " };

	// Use this for initialization
    void Awake() {
        // Draws the rows on load from the singleton, so values changed on an earlier visit show
        // again.
        this.ViewUpdate();
	}

    void ViewUpdate(){

        // A row's position under cellParent, not its name, decides which value it shows.
        for (int i = 0; i < cellParent.transform.childCount; i++)
        {

            GameObject target = cellParent.transform.GetChild(i).gameObject;

            // テキスト
            string text = string.Empty;

            switch (i)
            {
                case 0:
                    text = DebugModeController.instance.ball.ToString();
                    break;
                case 1:
                    // Float parameters use format f1, so only one decimal place shows and a value
                    // such as the default e_reflexes_min of 0.35 appears rounded.
                    text = DebugModeController.instance.speed.ToString("f1");
                    break;
                case 2:
                    text = DebugModeController.instance.p_block_1.ToString();
                    break;
                case 3:
                    text = DebugModeController.instance.p_block_2.ToString();
                    break;
                case 4:
                    text = DebugModeController.instance.e_block_1.ToString();
                    break;
                case 5:
                    text = DebugModeController.instance.e_block_2.ToString();
                    break;
                case 6:
                    text = DebugModeController.instance.p_pad_size.ToString();
                    break;
                case 7:
                    text = DebugModeController.instance.e_pad_size.ToString();
                    break;
                case 8:
                    text = DebugModeController.instance.e_speed_min.ToString("f1");
                    break;
                case 9:
                    text = DebugModeController.instance.e_speed_max.ToString("f1");
                    break;
                case 10:
                    text = DebugModeController.instance.e_reflexes_min.ToString("f1");
                    break;
                case 11:
                    text = DebugModeController.instance.e_reflexes_max.ToString("f1");
                    break;
            }

            target.transform.GetChild(0).GetComponent<UILabel>().text = names[i] + text;
        }
    }

    /// <summary>
    /// Application.LoadLevel is Unity's legacy scene loader; index 0 is the first scene in the
    /// build settings.
    /// </summary>
    public void onBack(){
        Application.LoadLevel(0);
    }  
	public void onGo(){
        // Nothing in this class clears the flag, so after onGo it stays true even if the player
        // later uses onBack.
        DebugModeController.instance.isDebugMode = true;
        Application.LoadLevel((int)Define.SCENE_MAIN);
	}

    /// <summary>
    /// Every onButtonClickN follows one scheme. The sender's GameObject name must parse as 1 to 4,
    /// meaning large increase, small increase, small decrease and large decrease. Any other number
    /// changes nothing but still redraws, and a non-numeric name makes int.Parse throw
    /// FormatException. No handler clamps its value.
    /// </summary>
    public void onButtonClick1(GameObject sender)
    {
     
        // ball moves by 2 or 1; from the default 1, button 4 gives -1.
        switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.ball+=2;
                break;
            case 2:
                DebugModeController.instance.ball+=1;
                break;
            case 3:
                DebugModeController.instance.ball-=1;
                break;
            case 4:
                DebugModeController.instance.ball-=2;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick2(GameObject sender)
    {
        switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.speed+=0.5f;
                break;
            case 2:
                // Steps of 0.1f are not exact in binary, so repeated presses can drift slightly
                // from the decimal value, and the f1 label hides the drift.
                DebugModeController.instance.speed+=0.1f;
                break;
            case 3:
                DebugModeController.instance.speed-=0.1f;
                break;
            case 4:
                DebugModeController.instance.speed-=0.5f;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick3(GameObject sender)
    {
		// p_block_1 moves by 5 or 1; from the default 2, button 4 gives -3.
		switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.p_block_1+=5;
                break;
            case 2:
                DebugModeController.instance.p_block_1+=1;
                break;
            case 3:
                DebugModeController.instance.p_block_1-=1;
                break;
            case 4:
                DebugModeController.instance.p_block_1-=5;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick4(GameObject sender)
    {
		// p_block_2 uses the same steps of 5 and 1; from the default 1, a large decrease gives -4.
		switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.p_block_2+=5;
                break;
            case 2:
                DebugModeController.instance.p_block_2+=1;
                break;
            case 3:
                DebugModeController.instance.p_block_2-=1;
                break;
            case 4:
                DebugModeController.instance.p_block_2-=5;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick5(GameObject sender)
    {
		// e_block_1 moves by 5 or 1 from its default of 10, so two large decreases reach 0.
		switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.e_block_1+=5;
                break;
            case 2:
                DebugModeController.instance.e_block_1+=1;
                break;
            case 3:
                DebugModeController.instance.e_block_1-=1;
                break;
            case 4:
                DebugModeController.instance.e_block_1-=5;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick6(GameObject sender)
    {
		// e_block_2 moves by 5 or 1; from its default of 5, one large decrease gives 0.
		switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.e_block_2+=5;
                break;
            case 2:
                DebugModeController.instance.e_block_2+=1;
                break;
            case 3:
                DebugModeController.instance.e_block_2-=1;
                break;
            case 4:
                DebugModeController.instance.e_block_2-=5;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick7(GameObject sender)
    {
        // Pad sizes move by 2 or 1; from the default 1, a large decrease of p_pad_size gives -1.
        switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.p_pad_size+=2;
                break;
            case 2:
                DebugModeController.instance.p_pad_size+=1;
                break;
            case 3:
                DebugModeController.instance.p_pad_size-=1;
                break;
            case 4:
                DebugModeController.instance.p_pad_size-=2;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick8(GameObject sender)
    {
        // From its default of 2, e_pad_size reaches 0 after one large decrease.
        switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.e_pad_size+=2;
                break;
            case 2:
                DebugModeController.instance.e_pad_size+=1;
                break;
            case 3:
                DebugModeController.instance.e_pad_size-=1;
                break;
            case 4:
                DebugModeController.instance.e_pad_size-=2;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick9(GameObject sender)
    {
        // e_speed_min and e_speed_max are edited separately, so the minimum can pass the maximum:
        // one 0.5 increase gives a minimum of 10.5 against a maximum of 10.
        switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.e_speed_min+=0.5f;
                break;
            case 2:
                DebugModeController.instance.e_speed_min+=0.1f;
                break;
            case 3:
                DebugModeController.instance.e_speed_min-=0.1f;
                break;
            case 4:
                DebugModeController.instance.e_speed_min-=0.5f;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick10(GameObject sender)
    {
        switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.e_speed_max+=0.5f;
                break;
            case 2:
                DebugModeController.instance.e_speed_max+=0.1f;
                break;
            case 3:
                DebugModeController.instance.e_speed_max-=0.1f;
                break;
            case 4:
                DebugModeController.instance.e_speed_max-=0.5f;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick11(GameObject sender)
    {
        // From 0.35, one large decrease gives -0.15, and one large increase gives 0.85, which is
        // above the default maximum of 0.55.
        switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.e_reflexes_min+=0.5f;
                break;
            case 2:
                DebugModeController.instance.e_reflexes_min+=0.1f;
                break;
            case 3:
                DebugModeController.instance.e_reflexes_min-=0.1f;
                break;
            case 4:
                DebugModeController.instance.e_reflexes_min-=0.5f;
                break;
        }
        ViewUpdate();
    }
    public void onButtonClick12(GameObject sender)
    {
        // From 0.55, a large decrease gives 0.05, which is below the default minimum of 0.35.
        switch(int.Parse(sender.gameObject.name)){
            case 1:
                DebugModeController.instance.e_reflexes_max+=0.5f;
                break;
            case 2:
                DebugModeController.instance.e_reflexes_max+=0.1f;
                break;
            case 3:
                DebugModeController.instance.e_reflexes_max-=0.1f;
                break;
            case 4:
                DebugModeController.instance.e_reflexes_max-=0.5f;
                break;
        }
        ViewUpdate();
    }
}
