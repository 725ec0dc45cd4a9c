/*
 * Implements an on-screen joystick as a Selectable. A pointer press picks the touch nearest the
 * joystick. While pressed, each Update moves the knob image toward that touch, clamped to 2 world
 * units, and derives a unit direction from the knob's anchored position. On release the knob eases
 * back to center and the direction becomes zero. All positions are converted through
 * CachedManager's in-game camera.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using UnityEngine.SceneManagement;


using TMPro;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
public class JoystickController : Selectable
{
    [System.Serializable] public struct JoystickInputEventData
    {
        public JoystickController.JoystickInputType controllerType;
        public UnityEvent unityEvent;
    }

    public enum JoystickInputType
    {
        None = -1,
        Left,
        Right,
        Up,
        Down,
        NoUpDownInput,
        Length
    }
    /// <summary>
    /// Static, so it is shared by all joysticks; the LateUpdate of every instance zeroes the
    /// counter at the end of each frame.
    /// </summary>
    public static bool isDetectedAnyInput => receivedOrderCountOnCurrentFrame > 0;

    public Vector2 currentDirection;
    public List<JoystickInputEventData> eventDataList;

    int m_currentTouchId;

    RectTransform m_cachedRectTransform;
    public RectTransform cachedRectTransform
    {
        get
        {
            if (m_cachedRectTransform == null)
            {
                m_cachedRectTransform = GetComponent<RectTransform>();
            }
            return m_cachedRectTransform;
        }
    }

    public RectTransform joystickImageRectTransform;

    public bool isPressed;
    public static Vector2 getMousePositionScreenToWorldPoint()
    {
        return CachedManager.instance.IngameCamera.ScreenToWorldPoint(Input.mousePosition);
    }
    public static Vector2 getMousePositionScreenToWorldPoint(Vector2 position)
    {
        return CachedManager.instance.IngameCamera.ScreenToWorldPoint(position);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        isPressed = true;

        // Holds the smallest distance seen so far; with no touches, as with mouse input, the loop
        // never runs and the previous touch id is kept.
        float maxDistance = float.MaxValue;

        for (var i = 0; i < Input.touches.Length; i++)
        {
            var distance = Vector2.Distance(getMousePositionScreenToWorldPoint(Input.touches[i].position), cachedRectTransform.position);
            if (distance < maxDistance)
            {
                maxDistance = distance;
                m_currentTouchId = Input.touches[i].fingerId;
            }
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);

        isPressed = false;
    }

    void Update()
    {
        if (!Application.isPlaying || joystickImageRectTransform == null) return;

        if (isPressed)
        {
            // The pressed finger is found by its id, which is not its index; with no touches the mouse is read.
            Vector2 tPointer = Input.mousePosition;
            foreach (Touch tTouch in Input.touches)
            {
                if (tTouch.fingerId == m_currentTouchId)
                    tPointer = tTouch.position;
            }
            Vector2 deltaPosition = getMousePositionScreenToWorldPoint(tPointer) - (Vector2)cachedRectTransform.position;

            // A drag of (3, 4) world units has length 5 and clamps to (1.2, 1.6). The knob then
            // moves a fraction of game delta time times 30 toward that point, and Lerp caps that
            // fraction at 1.
            joystickImageRectTransform.position = Vector2.Lerp(joystickImageRectTransform.position, cachedRectTransform.position + Vector3.ClampMagnitude(deltaPosition, 2f), (GameManager.mGameDeltaTime * 30f));

            // Direction comes from where the knob currently is, not from the raw pointer offset; a
            // knob exactly at center gives a zero vector.
            currentDirection = joystickImageRectTransform.anchoredPosition.normalized;
        }
        else
        {
            // Only the knob eases back; currentDirection drops to zero at once.
            joystickImageRectTransform.anchoredPosition = Vector2.Lerp(joystickImageRectTransform.anchoredPosition, Vector2.zero, (GameManager.mGameDeltaTime * 50f));
            currentDirection = Vector2.zero;
        }
        checkEvent();
    }
    private void checkEvent()
    {
    }

    public static int receivedOrderCountOnCurrentFrame = 0;

    private void LateUpdate()
    {
        receivedOrderCountOnCurrentFrame = 0;
    }
}
