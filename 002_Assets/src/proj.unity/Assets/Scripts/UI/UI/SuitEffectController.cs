/*
 * Changes the displayed tk2d sprite frame by sprite name.
 */
using UnityEngine;

public class SuitEffectController : MonoBehaviour
{

    public tk2dSprite sprite;

    public void SetTexture(string spriteName)
    {
        sprite.SetSprite(spriteName);
    }
}
