/*
 * Camera control that orbits target using yaw x and pitch y. The angles are driven by the mouse
 * when mouse is set and by the Horizontal and Vertical axes otherwise. In keyboard mode,
 * FixedUpdate changes distance from the Zoom axis; with Orbit off, it only moves the camera along
 * local z. While the Play menu exists, LateUpdate takes its speed.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class MouseOrbit : MonoBehaviour
{
	public bool mouse = false;

	public bool Orbit = true;

	public Transform target;

	public float distance = 10;

	public float xSpeed = 250;

	public float ySpeed = 120;

	public int yMinLimit = -20;

	public int yMaxLimit = 80;

	public int xMinLimit = -20;

	public int xMaxLimit = 80;

	private float x = 0;

	private float y = 0;

	public void FixedUpdate()
	{
		if (!this.mouse)
		{
			// A full Zoom axis value shortens distance by 0.2 per physics step.
			this.distance -= Input.GetAxis("Zoom") / 5;
			if (!this.Orbit)
			{
				Vector3 pos = this.transform.localPosition;
				pos.z = -this.distance;
				this.transform.localPosition = pos;
			}
		}
	}

	public void Start()
	{
		Screen.lockCursor = false;
		// The starting yaw and pitch come from the current rotation, so the first orbit frame does
		// not jump.
		Vector3 angles = this.transform.eulerAngles;
		this.x = angles.y;
		this.y = angles.x;
		if (this.rigidbody)
		{
			this.rigidbody.freezeRotation = true;
		}
	}

	public void LateUpdate()
	{
		if (GameObject.Find("Play") && !this.mouse)
		{
			// Speed text is parsed each frame while the menu object exists, text that is no whole
			// number leaving the speeds as they are; each pass also bumps dest.
			int speed;
			if (int.TryParse((string)RuntimeServices.GetProperty(GameObject.Find("Play").GetComponent("Play"), "Speed"), out speed))
			{
				this.xSpeed = speed;
				this.ySpeed = speed;
			}
			RuntimeServices.SetProperty(GameObject.Find("Play").GetComponent("Play"), "dest", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(GameObject.Find("Play").GetComponent("Play"), "dest"), 1));
		}
		if (this.target && this.Orbit)
		{
			if (this.mouse)
			{
				this.x += Input.GetAxis("Mouse X") * this.xSpeed * Time.deltaTime;
				this.y -= Input.GetAxis("Mouse Y") * this.ySpeed * Time.deltaTime;
			}
			else
			{
				this.x += Input.GetAxis("Horizontal") * this.xSpeed * Time.deltaTime;
				this.y -= Input.GetAxis("Vertical") * this.ySpeed * Time.deltaTime;
			}
			// Pitch is always clamped, but yaw is limited only in mouse mode, so keyboard yaw can
			// turn freely.
			this.y = MouseOrbit.ClampAngle(this.y, this.yMinLimit, this.yMaxLimit);
			if (this.mouse)
			{
				this.x = MouseOrbit.ClampAngle(this.x, this.xMinLimit, this.xMaxLimit);
			}
			Quaternion rotation = Quaternion.Euler(this.y, this.x, 0);
			// Places the camera distance units behind target along its view. With no rotation,
			// target at the origin and distance 10, it sits at (0, 0, -10).
			Vector3 position = rotation * new Vector3(0, 0, -this.distance) + this.target.position;
			this.transform.rotation = rotation;
			this.transform.position = position;
		}
	}

	/// <summary>
	/// Wraps the angle by 360 once, then clamps it. For example, -370 becomes -10, and 100 with max
	/// 80 becomes 80.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
		{
			angle += 360;
		}
		if (angle > 360)
		{
			angle -= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}

	public void Main()
	{
	}
}
