/*
 * Extends the standard UI button with an extra press event and a Pressed animator flag. Pressing
 * sets the flag and then fires onDown. Releasing clears the flag before the base release handling
 * runs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Button : UnityEngine.UI.Button
{
    public UnityEvent onDown;
    public bool isDisableSFX;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        if (interactable && !isDisableSFX)
        {
        }

        if (animator != null && interactable)
            animator.SetBool("Pressed", true);

        if (onDown != null)
            onDown.Invoke();
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        if (animator != null && interactable)
            animator.SetBool("Pressed", false);

        base.OnPointerUp(eventData);
    }
}
