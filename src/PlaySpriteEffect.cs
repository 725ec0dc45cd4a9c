using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A frame animation on an Image. Play_SpriteEffect shows mSprites one by one, tFrameTime seconds
/// each. A looping run goes on until Stop_SpriteEffect; a single run calls its end action after
/// the last frame and then hides this object, as Stop_SpriteEffect does.
/// </summary>
public class PlaySpriteEffect : ObjectBase
{
    public Image mImage;
    public Sprite[] mSprites;

    Coroutine mEffectCoroutine;

    public void Play_SpriteEffect(float tFrameTime, bool tIsLoop, System.Action tEndAction = null)
    {
        if (mEffectCoroutine != null)
        {
            StopCoroutine(mEffectCoroutine);
        }
        mEffectCoroutine = StartCoroutine(EffectUpdate(tFrameTime, tIsLoop, tEndAction));
    }

    public void Stop_SpriteEffect()
    {
        if (mEffectCoroutine != null)
        {
            StopCoroutine(mEffectCoroutine);
            mEffectCoroutine = null;
        }
        CachedGameObject.SetActive(false);
    }

    IEnumerator EffectUpdate(float tFrameTime, bool tIsLoop, System.Action tEndAction)
    {
        WaitForSeconds tFrameWait = new WaitForSeconds(tFrameTime);
        do
        {
            for (int i = 0; i < mSprites.Length; i++)
            {
                SetFrame(mSprites[i]);
                yield return tFrameWait;
            }
        }
        while (tIsLoop);

        mEffectCoroutine = null;
        if (tEndAction != null)
        {
            tEndAction();
        }
        CachedGameObject.SetActive(false);
    }

    protected virtual void SetFrame(Sprite tSprite)
    {
        mImage.sprite = tSprite;
    }
}
