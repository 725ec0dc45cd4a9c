/*
 * Spawns the starting coins: one coroutine places 70 pooled coin objects, one every two seconds,
 * at random points under the in-game scene object, and records each one in a list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinObjectManager : Singleton<CoinObjectManager>
{
    WaitForSeconds mDelaySpawn = new WaitForSeconds(2f);

    List<CoinObjectControl> mCoinList = new List<CoinObjectControl>();

    #region FirstSpawn_Coin
    public void FirstSpawn_Coin()
    {
        // The list stays empty until the first coin appears two seconds in, so a second call
        // before then starts another spawning run.
        if(mCoinList.Count == 0)
        {
            StartCoroutine(FirstSpawnCoroutine());
        }
    }
    #endregion

    #region FirstSpawnCoroutine
    IEnumerator FirstSpawnCoroutine()
    {
        Vector3 tSpawnVec = default(Vector3);
        Transform tInGameTrans = GameSceneManager.instance.mInGameSceneObject.transform;

        for(int i = 0; i < 70; i++)
        {
            yield return mDelaySpawn;
    
            // Both axes are drawn from -148 to 148, giving a square 296 units wide; z stays 0.
            tSpawnVec.x = Random.Range(-148.0f, 148.0f);
            tSpawnVec.y = Random.Range(-148.0f, 148.0f);

            CoinObjectControl tCoin = ObjectPool.Spawn<CoinObjectControl>("@CoinObject", tSpawnVec, tInGameTrans);
            mCoinList.Add(tCoin);
            tCoin = null;
        }
    }
    #endregion
}
