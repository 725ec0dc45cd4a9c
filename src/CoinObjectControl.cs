/*
 * Collectible coin placed at a random spot within ±148 on each axis. Collecting it disables its
 * collider, plays the pickup animation and moves it to a new random spot ten seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinObjectControl : ObjectBase
{
    public Animation mGetCoin_Ani;
    public CircleCollider2D mCollider;

    public SpriteRenderer mSprite;

    Vector2 mRandomVec;

    

    Coroutine ResetCoroutine;

    public void Init_CoinObject()
    {
        mRandomVec.x = Random.Range(-148.0f, 148.0f);
        mRandomVec.y = Random.Range(-148.0f, 148.0f);

        CachedTransform.localPosition = mRandomVec;
        CachedTransform.localScale = Vector2.one;

        mSprite.color = Color.white;
        mCollider.enabled = true;
    }

    public void Get_Coin(int tFlightNum)
    {
        // Only flight number 0 gains a coin and hears the sound, but any collector still uses up
        // the coin.
        if(tFlightNum == 0)
        {
            GameManager.mPlayerData.mGetTotalCoin += 1;

            GameManager.SetChangeUser_Coin(1);

            Singleton<SoundManager>.instance.Effect_Coin_Get();
        }
        mCollider.enabled = false;
        mGetCoin_Ani.Play();
        ResetCoroutine = StartCoroutine(ResetTimer());
    }

    IEnumerator ResetTimer()
    {
        yield return new WaitForSeconds(10.0f);
        Init_CoinObject();
    }
}
