/*
 * Base window with an open and close lifecycle. Open and Close run before and after hooks around
 * registering with UIWindowManager, setting the object active or inactive and playing the Open or
 * Close animation. A non-forced close that has an animation waits for the animation to stop before
 * deactivating and calling OnAfterClose; it waits in a coroutine that any later Open or Close
 * cancels first. mIsOpen starts null, so neither Open nor Close acts until one call is forced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UIWindow : ObjectBase
{
    public bool mIsOnEnable = false;
    public bool mIsCanCloseESC = true;


    public bool? mIsOpen = null;

    Coroutine m_WaitForCloseCoroutine;

    protected virtual void Awake()
    { }

    public virtual void InitWindow()
    { }

    public virtual void Open(bool tForce = false)
    {
        if (mIsOpen == false || tForce)
        {
            StopCoroutine();

            OnBeforeOpen();

            mIsOpen = true;
            UIWindowManager.AddOpendWindow(this);

            CachedGameObject.SetActive(true);

            // Moving it to the last sibling draws it above its siblings.
            CachedTransform.SetAsLastSibling();

            if (CachedAnimation != null)
                CachedAnimation.Play("Open");

            OnAfterOpen();
        }
    }

    public virtual void Close(bool tForce = false)
    {
        if ((mIsOpen ?? false) == true || tForce)
        {
            StopCoroutine();

            OnBeforeClose();

            mIsOpen = false;
            UIWindowManager.RemoveOpendWindow(this);

            if (CachedAnimation != null && !tForce)
            {
                CachedAnimation.Play("Close");
                m_WaitForCloseCoroutine = StartCoroutine(WaitForClose());
            }
            else
            {
                CachedGameObject.SetActive(false);
                OnAfterClose();
            }
        }
    }

    public virtual void NonCloseBack()
    { }

    void StopCoroutine()
    {
        if (m_WaitForCloseCoroutine != null)
            StopCoroutine(m_WaitForCloseCoroutine);
        m_WaitForCloseCoroutine = null;
    }

    private IEnumerator WaitForClose()
    {
        // Waits until the Close animation is no longer playing.
        yield return new WaitWhile(() => CachedAnimation.isPlaying);
        CachedGameObject.SetActive(false);
        OnAfterClose();
    }

    public virtual void OnBeforeOpen()
    {

    }
    public virtual void OnBeforeClose()
    {

    }
    public virtual void OnAfterOpen()
    {

    }
    public virtual void OnAfterClose()
    {

    }
}
