using UnityEngine;

public class Player2DExample : MonoBehaviour
{
	public Joystick joystick;

	public float moveSpeed = 8f;

	private void Update()
	{
		// Joystick axes map onto the XY plane. With zero input, rotation keeps its last value.
		Vector3 vector = Vector3.right * this.joystick.Horizontal + Vector3.up * this.joystick.Vertical;
		if (vector != Vector3.zero)
		{
			// Keeps the facing along the forward axis and turns the object's up toward the
			// movement.
			base.transform.rotation = Quaternion.LookRotation(Vector3.forward, vector);
			base.transform.Translate(vector * this.moveSpeed * Time.deltaTime, Space.World);
		}
	}
}
