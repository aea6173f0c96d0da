/*
 * Orbits the camera around a target as the player drags a finger, but only while
 * TouchControl.controle_active is false, so driving input and orbiting are kept apart. On each
 * frame, every moved touch adds to the yaw and pitch. The pitch is clamped, and the camera is
 * placed at a fixed distance from the target, facing the same way.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class Camera_rotation : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float xSpeed;
	public float ySpeed;
	public int yMinLimit;
	public int yMaxLimit;
	private float x;
	private float y;
	public int xsign;
	public Camera_rotation()
	{
		distance = 10f;
		xSpeed = 250f;
		ySpeed = 120f;
		yMinLimit = -20;
		yMaxLimit = 80;
		xsign = 1;
	}

	public virtual void Start()
	{
		Debug.Log("readyCameraRotation");
	}

	public virtual void LateUpdate()
	{
		if (!TouchControl.controle_active)
		{
			Vector3 up = transform.TransformDirection(Vector3.up);
			Vector3 targetUp = target.transform.TransformDirection(Vector3.up);
			// When the camera's up and the target's up point into opposite hemispheres (dot
			// product below zero), horizontal drag is inverted so the orbit keeps following the
			// finger.
			if (!(Vector3.Dot(up, targetUp) >= 0f))
			{
				xsign = -1;
			}
			else
			{
				xsign = 1;
			}
			int i = 0;
			Touch[] touches = Input.touches;
			while (i < touches.Length)
			{
				Touch touch = touches[i];
				if (touch.phase == TouchPhase.Moved)
				{
					// A 10-pixel drag with xSpeed 250 turns the yaw by 10 × 250 × 0.02 = 50
					// degrees.
					x = x + xsign * touch.deltaPosition.x * xSpeed * 0.02f;
					y = y - touch.deltaPosition.y * ySpeed * 0.02f;
					y = ClampAngle(y, yMinLimit, yMaxLimit);
					Quaternion rotation = Quaternion.Euler(y, x, 0f);
					// The camera sits 0.5 units up and distance units behind the target along the
					// rotated view.
					Vector3 position = rotation * new Vector3(0f, 0.5f, -distance) + target.position;
					transform.localRotation = rotation;
					transform.position = position;
				}
				i++;
			}
		}
	}

	/// <summary>
	/// Shifts the angle by one full turn only if it lies outside ±360, then clamps it; with limits
	/// -20..80, a pitch of 95 becomes 80.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max)
	{
		if (!(angle >= -360f))
		{
			angle = angle + 360f;
		}
		if (!(angle <= 360f))
		{
			angle = angle - 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
