/*
 * Turns the object by accumulated ControlFreak2 look axes and flies it along its own axes each
 * frame, with Space rising and Left Shift picking a faster speed.
 */
using System;
using UnityEngine;
using ControlFreak2;

[Serializable]
public class flyControllerScript : MonoBehaviour
{ 
	public float lookSpeed;
	public float moveSpeed;
	private float rotationX;
	private float rotationY;

	public flyControllerScript()
	{
		lookSpeed = 15f;
		moveSpeed = 0.1f;
	}

	public virtual void Update()
	{
		rotationX += CF2Input.GetAxis("Mouse X") * lookSpeed;
		rotationY += CF2Input.GetAxis("Mouse Y") * lookSpeed;
		// Pitch stays within ±90 degrees so the view never flips; yaw is unbounded.
		rotationY = Mathf.Clamp(rotationY, -90f, 90f);
		transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
		transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
		transform.position += transform.forward * moveSpeed * CF2Input.GetAxis("Vertical");
		transform.position += transform.right * moveSpeed * CF2Input.GetAxis("Horizontal");
		if (CF2Input.GetKey(KeyCode.Space))
		{
			transform.position += transform.up * moveSpeed;
		}
		// Speed is set after moving, so Shift takes effect next frame.
		if (CF2Input.GetKey(KeyCode.LeftShift))
		{
			moveSpeed = 0.4f;
		}
		else
		{
			moveSpeed = 0.1f;
		}
	}

	public virtual void Main()
	{
	}
}
