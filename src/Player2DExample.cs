/*
 * Moves the object in the XY plane by direction × moveSpeed × deltaTime, turning its up axis
 * toward the joystick direction; zero input skips both steps.
 */
using UnityEngine;

public class Player2DExample : MonoBehaviour
{
	public Joystick joystick;

	public float moveSpeed = 8f;

	private void Update()
	{
		Vector3 direction = Vector3.right * joystick.Horizontal + Vector3.up * joystick.Vertical;
		if (direction != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(Vector3.forward, direction);
			transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
		}
	}
}
