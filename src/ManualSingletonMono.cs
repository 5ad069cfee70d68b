/*
 * Exposes a scene-placed component through a static instance. The first one to Awake claims it,
 * later copies are neither registered nor destroyed, and only the owner's OnDestroy clears it.
 */
using UnityEngine;


/// <summary>
/// シーン上にセットしたオブジェクトのコンポーネントをシングルトンとして使用
/// </summary>
public class ManualSingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance { get; private set; }

#region System 

    void Reset()
    {
        this.gameObject.name = typeof(T).Name;
    }

    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = (T)(object)this;
        }
    }

    protected void OnDestroy()
    {
        if(instance == this)
        {
            instance = null;
        }
    }

#endregion
}
