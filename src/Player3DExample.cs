using UnityEngine;

public class Player3DExample : MonoBehaviour
{
	public Joystick joystick;

	public float moveSpeed = 8f;

	private void Update()
	{
		// The vertical axis maps to world Z, so movement stays flat. The zero check avoids looking
		// along a zero vector.
		Vector3 vector = Vector3.right * this.joystick.Horizontal + Vector3.forward * this.joystick.Vertical;
		if (vector != Vector3.zero)
		{
			base.transform.rotation = Quaternion.LookRotation(vector);
			base.transform.Translate(vector * this.moveSpeed * Time.deltaTime, Space.World);
		}
	}
}
