/*
 * Shakes the camera with a random rotation that fades linearly over a set duration. A call made
 * while a shake is running only resets the amount and duration, and the running coroutine picks up
 * the new values instead of a second coroutine starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : Singleton<CameraShake>
{
    public bool isRunning = false;

    private float m_currentShakeAmount;
    private float m_currentShakeDuration;

    private float m_startAmount;
    private float m_startDuration;

    public static void shakeCamera()
    {

        shakeCamera(0.5f, 0.3f);
    }



    public static void shakeCamera(float amount, float duration)
    {
        instance.m_currentShakeAmount = amount;
        instance.m_startAmount = instance.m_currentShakeAmount;
        instance.m_currentShakeDuration = duration;
        instance.m_startDuration = instance.m_currentShakeDuration;
        if (!instance.isRunning)
            instance.StartCoroutine(instance.shakeUpdate());
    }

    System.Collections.IEnumerator shakeUpdate()
    {
        isRunning = true;
        var shakePercentage = 0f;

        while (m_currentShakeDuration > 0)
        {
            // z is zeroed so the camera only tilts about x and y.
            Vector3 rotationAmount = Random.insideUnitSphere * m_currentShakeAmount;
            rotationAmount.z = 0;

            // For example, with amount 0.5 over 0.3 s, at the halfway point the ratio is 0.5 and
            // the next amount is 0.25.
            shakePercentage = m_currentShakeDuration / m_startDuration;
            m_currentShakeAmount = m_startAmount * shakePercentage;
            m_currentShakeDuration -= GameManager.mGameDeltaTime;
            CachedTransform.localRotation = Quaternion.Euler(rotationAmount);
            yield return null;
        }

        m_startAmount = 0;
        m_startDuration = 0;
        m_currentShakeAmount = 0;
        m_currentShakeDuration = 0;
        CachedTransform.localRotation = Quaternion.identity;
        isRunning = false;
    }

}
