/*
 * Intro screen that waits two seconds after Start and then changes to the main scene. FadeOut
 * raises the canvas group alpha from 0 toward 1 at t_FadeSpeed per second and finishes at exactly
 * 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIWindowIntro : ObjectBase
{
    public Image mBlindImg;
    
    void Start()
    {
        StartCoroutine(Delay_GoToMain()); 
    }

    IEnumerator Delay_GoToMain()
    {
        yield return new WaitForSeconds(2.0f);
        GameSceneManager.ChangeScene(GameSceneManager.SceneType.Main);
    }
    
    IEnumerator FadeOut(float t_FadeSpeed)
    {
        float tAlpha = 0;
        while(tAlpha < 1.0f)
        {
            tAlpha += 1.0f * Time.deltaTime * t_FadeSpeed;
            SetAlpha(tAlpha);
            yield return null;
        }
        tAlpha = 1.0f;
        SetAlpha(tAlpha);
    }

    void SetAlpha(float tAlpha)
    {
        tAlpha = Mathf.Clamp(tAlpha, 0, 1);
        CachedCanvasGroup.alpha = tAlpha;
    }
}
