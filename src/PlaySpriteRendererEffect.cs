using UnityEngine;

/// <summary>
/// PlaySpriteEffect on a SpriteRenderer, for effects drawn in the world.
/// </summary>
public class PlaySpriteRendererEffect : PlaySpriteEffect
{
    public SpriteRenderer mSpriteRenderer;

    protected override void SetFrame(Sprite tSprite)
    {
        mSpriteRenderer.sprite = tSprite;
    }
}
