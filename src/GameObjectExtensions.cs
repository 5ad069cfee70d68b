/*
 * Adds FindDeep to GameObject: it scans the object's transform hierarchy and returns the first
 * GameObject whose name matches exactly, or null when none does.
 */
using UnityEngine;

/// <summary>
/// GameObject型の拡張メソッド
/// </summary>
public static class GameObjectExtensions
{
    //--------------------------------------------------------
    // ゲームオブジェクト型用
    //--------------------------------------------------------
    /// <summary>
    /// 子供を再帰的に検索して、　見つからなかった時はnullを返します。
    /// </summary>
    public static GameObject FindDeep(this GameObject self, string name, bool includeInactive = false)
    {
        // The result includes self's own Transform, so self can also match.
        var transforms = self.GetComponentsInChildren<Transform>(includeInactive);
        foreach (var transform in transforms)
        {
            if (transform.name == name) return transform.gameObject;
        }
        return null;
    }

}
