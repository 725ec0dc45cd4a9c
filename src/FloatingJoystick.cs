/*
 * A joystick that appears where the pointer goes down: the background is hidden at Start, shown
 * and moved to the press point on press, and hidden again on release, which also zeros input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FloatingJoystick : Joystick
{
	private Vector2 joystickCenter = Vector2.zero;

	private void Start()
	{
		this.background.gameObject.SetActive(false);
	}

	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 direction = eventData.position - this.joystickCenter;
		this.inputVector = ((direction.magnitude > this.background.sizeDelta.x / 2f) ? direction.normalized : (direction / (this.background.sizeDelta.x / 2f)));
		this.ClampJoystick();
		this.handle.anchoredPosition = this.inputVector * this.background.sizeDelta.x / 2f * this.handleLimit;
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		this.background.gameObject.SetActive(true);
		this.background.position = eventData.position;
		this.handle.anchoredPosition = Vector2.zero;
		// Drags are measured from this press point, so input starts at zero wherever the touch
		// begins.
		this.joystickCenter = eventData.position;
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		this.background.gameObject.SetActive(false);
		this.inputVector = Vector2.zero;
	}
}
