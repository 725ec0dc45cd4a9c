/*
 * A joystick fixed in place: Start caches the background's screen position, drags measure the
 * pointer from it, and release zeros both input and handle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{
	private Vector2 joystickPosition = Vector2.zero;

	private Camera cam = new Camera();

	private void Start()
	{
		this.joystickPosition = RectTransformUtility.WorldToScreenPoint(this.cam, this.background.position);
	}

	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 direction = eventData.position - this.joystickPosition;
		// The radius is half the background width: on a 200 px background a 50 px offset gives
		// 0.5, and past 100 px the vector is normalized to length 1.
		this.inputVector = ((direction.magnitude > this.background.sizeDelta.x / 2f) ? direction.normalized : (direction / (this.background.sizeDelta.x / 2f)));
		this.ClampJoystick();
		this.handle.anchoredPosition = this.inputVector * this.background.sizeDelta.x / 2f * this.handleLimit;
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		this.OnDrag(eventData);
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		this.inputVector = Vector2.zero;
		this.handle.anchoredPosition = Vector2.zero;
	}
}
