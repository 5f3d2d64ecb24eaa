using System;
using UnityEngine;
using ControlFreak2;
using Object = System.Object;

[Serializable]
public partial class flyControllerScript : MonoBehaviour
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
		// Pitch is clamped to [-90, 90] so the view stops at straight up or down instead of
		// flipping over.
		rotationY = global::UnityEngine.Mathf.Clamp(rotationY, -90f, 90f);
		// Yaw is applied first about world up, then pitch about the local left axis, so yaw stays
		// level and never rolls the camera.
		transform.localRotation = global::UnityEngine.Quaternion.AngleAxis(rotationX, global::UnityEngine.Vector3.up);
		global::UnityEngine.Transform transform1 = transform;
		global::UnityEngine.Quaternion quaternion = transform1.localRotation;
		transform1.localRotation = (quaternion * global::UnityEngine.Quaternion.AngleAxis(rotationY, global::UnityEngine.Vector3.left));
		global::UnityEngine.Transform transform2 = transform;
		global::UnityEngine.Vector3 position = transform2.position;
		// Speed is per frame, not scaled by deltaTime, so travel depends on frame rate.
		transform2.position = (position + transform.forward * moveSpeed * CF2Input.GetAxis("Vertical"));
		global::UnityEngine.Transform transform3 = transform;
		global::UnityEngine.Vector3 position2 = transform3.position;
		transform3.position = (position2 + transform.right * moveSpeed * CF2Input.GetAxis("Horizontal"));
		if (CF2Input.GetKey(global::UnityEngine.KeyCode.Space))
		{
			global::UnityEngine.Transform transform4 = transform;
			global::UnityEngine.Vector3 position3 = transform4.position;
			transform4.position = (position3 + transform.up * moveSpeed);
		}
		// Speed is set after moving, so a shift press takes effect on the next frame.
		if (CF2Input.GetKey(global::UnityEngine.KeyCode.LeftShift))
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
