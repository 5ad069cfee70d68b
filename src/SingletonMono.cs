/*
 * Lazy component singleton: instance returns the cached component, or else the first active one
 * found in the loaded scenes, or else one added to a new GameObject named [@TypeName].
 * IsInstanceValid reads the cache without creating anything.
 */
using UnityEngine;


/// <summary>
/// コンポーネント版のシングルトンパターン(自動でオブジェクト作成)
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T singleton;
    
    /// <summary>
    /// シングルトンが無理やり生成されないようにする
    /// </summary>
    /// <returns>The instance valid.</returns>
    public static bool IsInstanceValid()
    {
        return (singleton != null);
    }

    void Reset()
    {
        this.gameObject.name = typeof(T).Name;
    }


    public static T instance
    {
        get
        {
            // Unity's == treats a destroyed component as null, so a destroyed singleton is looked
            // up or created again.
            if (singleton == null)
            {
                singleton = (T)FindObjectOfType(typeof(T));
                if (singleton == null)
                {
					GameObject obj  = new GameObject();
					obj.name        = "[@" + typeof(T).Name +"]";
					singleton       = obj.AddComponent<T>();
                }
            }
            return singleton;
        }
    }
}
