/*
 * Moves the object over the XZ plane and turns its forward toward the joystick direction; zero
 * input is skipped, as LookRotation needs a nonzero vector.
 */
using UnityEngine;

public class Player3DExample : MonoBehaviour
{
	public Joystick joystick;

	public float moveSpeed = 8f;

	private void Update()
	{
		Vector3 direction = Vector3.right * joystick.Horizontal + Vector3.forward * joystick.Vertical;
		if (direction != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(direction);
			transform.Translate(direction * moveSpeed * Time.deltaTime, Space.World);
		}
	}
}
