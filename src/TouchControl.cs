/*
 * Turns touches on the accelerator, brake and gear buttons into driving state, kept in static
 * fields that other scripts read. Start resets that state and waits 3 seconds. It then finds the
 * two brake-light objects by their path under Player1(Clone) and switches the lights off.
 * FixedUpdate copies the steering value from SteeringControl into steerangle. Update flips the
 * gear texture when a touch lifts over the gear button. While a touch is held on the accelerator,
 * moveCar is set to 1 or -1 by gear, and the brake sets it to 0 and turns the lights on.
 * controle_active is updated so the orbit camera stays still while driving.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchControl : MonoBehaviour
{
	public GUITexture Acc;
	public GUITexture brake;
	public GUITexture gear;
	public Texture Acc1;
	public Texture brake1;
	public Texture forward;
	public Texture reverse;
	[NonSerialized]
	public static int moveCar;
	[NonSerialized]
	public static bool handbrake;
	[NonSerialized]
	public static int handbrake_value;
	[NonSerialized]
	public static bool controle_active;
	[NonSerialized]
	public static float steerangle;
	public Transform joystickControl;
	public Transform joystick_area_tran;
	private string player_name;
	private GameObject player1;
	private GameObject player1_2;
	public GameObject normalLight;
	public Material brakelightOn1;
	public Material brakelightOff1;
	public Material brakelightOn2;
	public Material brakelightOff2;
	private bool gameStart;
	public virtual void Awake()
	{
		Input.multiTouchEnabled = true;
	}
	/// <summary>
	/// Swaps the materials on player1 and player1_2, which Start looks up. Only "on" and "off" do
	/// anything.
	/// </summary>
	public virtual void onBackLigh(String target)
	{
		if (target == "on")
		{
			player1.renderer.material = brakelightOn1;
			player1_2.renderer.material = brakelightOn2;
		}
		if (target == "off")
		{
			player1.renderer.material = brakelightOff1;
			player1_2.renderer.material = brakelightOff2;
		}
	}
	public virtual System.Collections.IEnumerator Start()
	{
		player_name = PlayerPrefs.GetString("Carname");
		handbrake_value = 1;
		moveCar = 0;
		gameStart = false;
		controle_active = false;
		// The lookups wait these 3 seconds, so during the delay gameStart stays false and player1
		// is unset.
		yield return new WaitForSeconds(3);
		player1 = GameObject.Find("/Player1(Clone)/ContainerBody/player1");
		player1_2 = GameObject.Find("/Player1(Clone)/ContainerBody/player1_2");
		Debug.Log(player1);
		onBackLigh("off");
		gameStart = true;
		yield break;
	}
	public virtual void FixedUpdate()
	{
		// x from SteeringControl is finalangle / 360, in -1..1.
		steerangle = ((SteeringControl)joystickControl.GetComponent(typeof(SteeringControl))).x;
	}
	public virtual void Update()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			// The gear toggles on lift, by checking whether the current texture's name matches
			// forward's name.
			if (touch.phase == TouchPhase.Ended && gear.GetScreenRect().Contains(touch.position))
			{
				if (gear.guiTexture.texture.name.Equals(forward.name))
				{
					gear.guiTexture.texture = reverse;
				}
				else
				{
					gear.guiTexture.texture = forward;
				}
			}
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
			{
				if (Acc.GetScreenRect().Contains(touch.position))
				{
					controle_active = true;
					Acc.guiTexture.texture = Acc1;
					// The gear texture picks the direction: 1 for forward, -1 for reverse.
					if (gear.guiTexture.texture.name.Equals(forward.name))
					{
						moveCar = 1;
					}
					else
					{
						moveCar = -1;
					}
				}
				if (brake.GetScreenRect().Contains(touch.position))
				{
					brake.guiTexture.texture = brake1;
					// The brake check comes after the accelerator check for the same touch, so a
					// touch over both leaves moveCar at 0. A later touch in the same frame can
					// still set it again.
					moveCar = 0;
					handbrake_value = 1;
					onBackLigh("on");
					handbrake = true;
				}
			}
			else
			{
				// A touch that ends or is cancelled anywhere on screen clears the drive and brake
				// state and turns the lights off.
				handbrake_value = 0;
				moveCar = 0;
				onBackLigh("off");
				handbrake = false;
				Acc.guiTexture.texture = Acc1;
				brake.guiTexture.texture = brake1;
			}
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
			{
				// A touch on any button while the wheel is turned keeps the camera's orbit
				// disabled.
				if (Acc.GetScreenRect().Contains(touch.position) || brake.GetScreenRect().Contains(touch.position) || gear.GetScreenRect().Contains(touch.position))
				{
					if (steerangle != 0f)
					{
						controle_active = true;
					}
				}
				if (touch.phase == TouchPhase.Began)
				{
					if (Acc.GetScreenRect().Contains(touch.position) && brake.GetScreenRect().Contains(touch.position) && gear.GetScreenRect().Contains(touch.position))
					{
						continue;
					}
					// A new touch while the wheel is centred clears controle_active, so the orbit
					// camera can take touches again.
					if (steerangle == 0f)
					{
						controle_active = false;
					}
				}
			}
		}
	}

}
