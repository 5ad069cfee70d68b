/*
 * Keeps one persistent parent object across scene loads. Awake tags itself and destroys itself if
 * another object already has the tag; otherwise it marks itself DontDestroyOnLoad. addParent moves
 * a GameObject under it so that child persists too.
 */
using UnityEngine;

public class DontLoadDestroyPool : SingletonMono<DontLoadDestroyPool>
{
    public const string TAG_NAME = "DontLoadDestroyPool";


    #region System


    void Awake()
    {
        this.gameObject.tag = TAG_NAME;

        //--------------------------------------------------------
        // タグによるシーン単位での破棄抑止と自分自身のシングルトン化を同時に行う
        //--------------------------------------------------------
        GameObject[] instances = GameObject.FindGameObjectsWithTag(TAG_NAME);


        if(instances.Length != 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    #endregion System

    public void addParent(GameObject go)
    {
        go.transform.parent = this.transform;
    }
}
