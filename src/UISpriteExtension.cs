/*
 * Switches a UISprite to another sprite from its current atlas and resizes it to that sprite's
 * stored width and height. An unknown name logs a message and leaves the sprite unchanged.
 */
using UnityEngine;

/// <summary>
/// UISprite型の拡張メソッド
/// </summary>

public static class UISpriteExtension
{
    /// <summary>
    /// スプライト名からスプライトを切り替える
    /// </summary>
    public static void ChangeSprite(this UISprite sprite, string newSpriteName)
    {
        var spriteData = sprite.atlas.GetSprite(newSpriteName);

        // ないスプライトを指定している場合エラー
        if(spriteData == null)
        {
            Debug.Log(sprite.atlas.name + " に" + newSpriteName + "がありません");
            return;
        }

        //--------------------------------------------------------
        // スプライトと名前を変更
        //--------------------------------------------------------
        sprite.spriteName = newSpriteName;
        sprite.width = spriteData.width;
        sprite.height = spriteData.height;
    }
}
