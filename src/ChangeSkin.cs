/*
 * Every LateUpdate, loads the sprite sheet named spriteSheetName from Resources. It then replaces
 * each child SpriteRenderer's sprite with the sheet's sprite of the same name, and leaves
 * renderers whose sprite has no match unchanged.
 */
using UnityEngine;
using System;

public class ChangeSkin : MonoBehaviour
{
    public string spriteSheetName;

    void LateUpdate()
    {
        Sprite[] newSprites = Resources.LoadAll<Sprite>(spriteSheetName);
        foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        {
            var spriteName = spriteRenderer.sprite.name;
            // Sprites are matched only by name, so the replacement sheet must reuse the original
            // sprite names.
            var newSprite = Array.Find(newSprites, item => item.name == spriteName);

            if (newSprite)
                spriteRenderer.sprite = newSprite;
        }
    }
}
