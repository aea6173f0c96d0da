/*
 * Draws an on-screen steering wheel and turns it with one tracked finger. Awake sizes the wheel
 * and a slightly larger touch area to the screen. Update tracks the finger by id and adds up the
 * signed angle it sweeps around the wheel centre from frame to frame. Once the finger lifts or
 * leaves the area, the wheel eases back to zero. OnGUI draws the rotated texture and publishes
 * finalangle / 360 as x. TouchControl copies x into steerangle, and touching the wheel sets
 * TouchControl.controle_active.
 */
using System;
using UnityEngine;

[Serializable]
public class SteeringControl : MonoBehaviour
{
	public Texture2D wheel;
	public Rect rect;
	public Rect touchrect;
	public Vector2 pivotpoint;
	public Vector2 tpos1;
	public Vector2 tpos2;
	public float finalangle;
	public float angletpos1;
	public float angletpos1final;
	public float angletpos2;
	public float angletpos2final;
	public float angletpos3final;
	public bool returning;
	public float factor;
	/// <summary>
	/// -1 means no finger is tracked.
	/// </summary>
	public int fingerid;
	public float x;
	public SteeringControl()
	{
		factor = 1;
		fingerid = -1;
	}
	public virtual void Start()
	{
	}
	public virtual void Awake()
	{
		Input.multiTouchEnabled = true;
		int width = Screen.width;
		int height = Screen.height;
		if (width > 480 || height > 320)
		{
			rect = new Rect(20f, Screen.height - 300, 280f, 280f);
			touchrect = new Rect(10f, Screen.height - 315, 300f, 300f);
		}
		// This check runs after the first one, so a screen below 481 wide or below 321 tall gets
		// the small wheel. For example, 800×300 ends up with the 160-pixel wheel. Rect y is
		// measured from the top, as in GUI coordinates.
		if (width < 481 || height < 321)
		{
			rect = new Rect(20f, Screen.height - 165, 160f, 160f);
			touchrect = new Rect(15f, Screen.height - 175, 175f, 175f);
		}
	}
	public virtual void Update()
	{
		pivotpoint = new Vector2(rect.x + rect.width / 2f, rect.y + rect.height / 2f);
		if (returning)
		{
			// With no finger holding it, the wheel returns toward centre at 250 degrees per
			// second.
			finalangle = Mathf.MoveTowards(finalangle, 0f, Time.deltaTime * 250f);
		}
		int touchCount = Input.touchCount;
		for (int i = 0; i < touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			// Touch y counts from the bottom and GUI y from the top, so y is flipped to match rect
			// and touchrect.
			Vector2 touchPos = new Vector2(touch.position.x, Screen.height - touch.position.y);
			if (touch.phase == TouchPhase.Began && touchrect.Contains(touchPos))
			{
				TouchControl.controle_active = true;
				returning = false;
				tpos1 = touchPos;
				fingerid = touch.fingerId;
				Vector2 vector = tpos1 - pivotpoint;
				// Atan2 gives -180..180 degrees, which is mapped to 0..360.
				angletpos1 = Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
				if (!(angletpos1 >= 0f))
				{
					angletpos1 = 360f + angletpos1;
				}
				angletpos1final = angletpos1;
			}
			if ((touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) && touchrect.Contains(touchPos) && touch.fingerId == fingerid)
			{
				TouchControl.controle_active = true;
				tpos2 = touchPos;
				Vector2 vector2 = tpos2 - pivotpoint;
				angletpos2 = Mathf.Atan2(vector2.y, vector2.x) * Mathf.Rad2Deg;
				if (!(angletpos2 >= 0f))
				{
					angletpos2 = 360f + angletpos2;
				}
				angletpos2final = angletpos2;
				// The frame's change is wrapped into -180..180 so crossing the 0/360 seam gives a
				// small step: moving from 350 to 10 gives -340, then +20.
				angletpos3final = angletpos2final - angletpos1final;
				if (!(angletpos3final <= 180f))
				{
					angletpos3final = angletpos3final - 360f;
				}
				if (!(angletpos3final >= -180f))
				{
					angletpos3final = angletpos3final + 360f;
				}
				finalangle = finalangle + angletpos3final * factor;
				// The new angle becomes the baseline, so each frame adds only its own increment.
				angletpos1final = angletpos2final;
				// The wheel turns at most one full turn each way, which keeps x within -1..1.
				finalangle = Mathf.Clamp(finalangle, -360f, 360f);
			}
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				// A tracked finger that slides outside touchrect is let go, and the wheel starts
				// returning.
				if (touch.fingerId == fingerid && !touchrect.Contains(touchPos))
				{
					fingerid = -1;
					returning = true;
				}
				// When no finger is tracked, any live touch inside the area is taken over, even
				// one that began elsewhere.
				if (fingerid < 0 && touchrect.Contains(touchPos))
				{
					TouchControl.controle_active = true;
					returning = false;
					fingerid = touch.fingerId;
				}
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				if (touch.fingerId == fingerid)
				{
					fingerid = -1;
					returning = true;
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		Matrix4x4 matrix;
		matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(finalangle, pivotpoint);
		GUI.DrawTexture(rect, wheel);
		GUI.matrix = matrix;
		// For example, 90 degrees gives x = 0.25.
		x = finalangle / 360;
	}
}
