using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of FixedJoystick and FloatingJoystick. The handle moves inside the background, and
/// inputVector, from -1 to 1 on each axis, is read through Horizontal and Vertical. The pointer
/// handlers are the subclasses' to fill.
/// </summary>
public class Joystick : MonoBehaviour
{
    /// <summary>
    /// How far the handle may leave the centre, in halves of the background's width.
    /// </summary>
    public float handleLimit = 1f;
    public JoystickMode joystickMode = JoystickMode.AllAxis;

    public RectTransform background;
    public RectTransform handle;

    protected Vector2 inputVector = Vector2.zero;

    public float Horizontal
    {
        get { return inputVector.x; }
    }

    public float Vertical
    {
        get { return inputVector.y; }
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Keeps only the axis that joystickMode allows.
    /// </summary>
    protected void ClampJoystick()
    {
        if (joystickMode == JoystickMode.Horizontal)
        {
            inputVector = new Vector2(inputVector.x, 0f);
        }
        else if (joystickMode == JoystickMode.Vertical)
        {
            inputVector = new Vector2(0f, inputVector.y);
        }
    }
}
