/*
 * Delays a callback through Unity coroutines: after one frame, after a set number of frames, or
 * after a number of seconds. Each public method starts a private iterator on this component, which
 * waits and then invokes the action once. Awake moves the object under the DontLoadDestroyPool
 * instance so it is kept across scene loads along with that pool.
 */
using UnityEngine;

/// <summary>
/// コールバック関数を待機処理
/// </summary>
public class CoroutineUtil : SingletonMono<CoroutineUtil>
{
    //--------------------------------------------------------
	// System
	//--------------------------------------------------------
    void Awake()
    {
        SingletonMono<DontLoadDestroyPool>.instance.addParent(this.gameObject);
    }

    #region コールバック待機

    //--------------------------------------------------------
    // 指定したフレーム数分待機したあとFunctionを実行仕様とするので注意
    //--------------------------------------------------------
    public void CallWaitForOneFrame(System.Action act)
    {
        StartCoroutine(DoCallWaitForOneFrame(act));
    }

    public void CallWaitForTargetFrame(int delayFrameCount, System.Action act)
    {
        StartCoroutine(DoCallWaitForTargetFrame(delayFrameCount, act));
    }

    public void CallWaitForSeconds(float seconds, System.Action act)
    {
        StartCoroutine(DoCallWaitForSeconds(seconds, act));
    }

    private System.Collections.IEnumerator DoCallWaitForOneFrame(System.Action act)
    {
        yield return 0;
        act();
    }

    private System.Collections.IEnumerator DoCallWaitForSeconds(float seconds, System.Action act)
    {
        yield return new WaitForSeconds(seconds);
        act();
    }

    private System.Collections.IEnumerator DoCallWaitForTargetFrame(int delayFrameCount, System.Action action)
    {
        // A count of zero or less skips the loop, so the action runs at once inside
        // StartCoroutine.
        for (int i = 0; i < delayFrameCount; i++)
        {
            yield return null;
        }
        action();
    }

    #endregion コールバック待機

}
