/*
 * Drives each script by hand in the engine's order (Awake, Start, Update, FixedUpdate, LateUpdate,
 * OnGUI), the way the host would. Each test builds its objects on stub GameObjects and sets the
 * shared Input.touches, Time and Screen statics itself. It then checks transforms, materials and
 * TouchControl's statics. Because those statics outlive a test, each test sets what it later
 * reads, for example resetting controle_active to false. Controls builds the full pedal, gear and
 * wheel scene and runs TouchControl's Start coroutine to its end.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// The scripts share statics (TouchControl's, Input, Time, Screen).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Set by Controls to player1's and player1_2's renderers, so BrakeLightsFollowTheBrake can
	/// check which material each one holds.
	/// </summary>
	private Renderer light1;
	private Renderer light2;

	private static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Every touch reports the same (10, -5) drag, whatever its position. So each camera result
	/// below comes from one such step.
	/// </summary>
	private static Touch Finger(int fingerId, TouchPhase phase, float x, float y)
	{
		Touch touch = new Touch();
		touch.fingerId = fingerId;
		touch.phase = phase;
		touch.position = new Vector2(x, y);
		touch.deltaPosition = new Vector2(10f, -5f);
		return touch;
	}

	/// <summary>
	/// Replaces the whole frame's touches, so a finger left out of the next call is gone; Touches()
	/// with no arguments gives a frame with no fingers.
	/// </summary>
	private static void Touches(params Touch[] touches)
	{
		Input.touches = touches;
	}

	// A finger 100 pixels from the wheel's centre, at an angle in GUI coordinates (y down).
	private static Touch OnWheel(SteeringControl wheel, TouchPhase phase, float degrees)
	{
		float x = wheel.rect.x + wheel.rect.width / 2f + 100f * (float)System.Math.Cos(degrees / Mathf.Rad2Deg);
		float y = wheel.rect.y + wheel.rect.height / 2f + 100f * (float)System.Math.Sin(degrees / Mathf.Rad2Deg);
		return Finger(0, phase, x, Screen.height - y);
	}

	private static SteeringControl Wheel()
	{
		// Fixes the 800x480 screen before Awake, so the wheel gets the layout of the theory's
		// first row (280 wide), and sets a 0.02 s frame.
		Screen.width = 800;
		Screen.height = 480;
		Time.deltaTime = 0.02f;
		SteeringControl wheel = Add<SteeringControl>("wheel");
		wheel.Awake();
		return wheel;
	}

	private static GUITexture Button(string name, float x)
	{
		GUITexture button = Add<GUITexture>(name);
		// The button's transform stays at zero, so the stub's GetScreenRect covers x to x + 100
		// and y 0 to 100. Fingers at x 650, 750 and 550 with y 50 therefore land on Acc, brake and
		// gear.
		button.pixelInset = new Rect(x, 0f, 100f, 100f);
		return button;
	}

	// The spawned car, the three buttons and the wheel, with TouchControl started as the engine starts it.
	private TouchControl Controls()
	{
		// Builds the path /Player1(Clone)/ContainerBody/player1 (and player1_2), the same
		// hierarchy the host builds.
		GameObject body = new GameObject("ContainerBody");
		body.transform.parent = new GameObject("Player1(Clone)").transform;
		GameObject part1 = new GameObject("player1");
		GameObject part2 = new GameObject("player1_2");
		part1.transform.parent = body.transform;
		part2.transform.parent = body.transform;
		light1 = part1.AddComponent<Renderer>();
		light2 = part2.AddComponent<Renderer>();
		TouchControl control = Add<TouchControl>("controls");
		control.Acc = Button("Acc", 600f);
		control.brake = Button("brake", 700f);
		control.gear = Button("gear", 500f);
		control.forward = new Texture { name = "forward" };
		control.reverse = new Texture { name = "reverse" };
		control.gear.texture = control.forward;
		control.brakelightOn1 = new Material();
		control.brakelightOff1 = new Material();
		control.brakelightOn2 = new Material();
		control.brakelightOff2 = new Material();
		control.joystickControl = Wheel().transform;
		control.Awake();
		// The first MoveNext runs Start up to its yield, and the assert checks that it waits 3 s.
		// The second MoveNext runs the rest at once, skipping the frames the host would count out.
		IEnumerator start = control.Start();
		start.MoveNext();
		Assert.Equal(3f, ((WaitForSeconds)start.Current).seconds);
		start.MoveNext();
		return control;
	}

	[Fact]
	public void DragOrbitsTheCameraRoundItsTarget()
	{
		TouchControl.controle_active = false;
		Camera_rotation orbit = Add<Camera_rotation>("camera");
		orbit.target = new GameObject("car").transform;
		orbit.target.position = new Vector3(1f, 0f, 0f);
		Touches(Finger(0, TouchPhase.Moved, 0f, 0f));
		orbit.LateUpdate();
		// One step of the fixed (10, -5) drag moves the camera to these coordinates around a
		// target at (1, 0, 0).
		Assert.Equal(-6.413f, orbit.transform.position.x, 3);
		Assert.Equal(2.568f, orbit.transform.position.y, 3);
		Assert.Equal(-6.221f, orbit.transform.position.z, 3);
	}

	[Fact]
	public void OrbitInvertsUpsideDownAndWaitsForTheControls()
	{
		TouchControl.controle_active = false;
		Camera_rotation orbit = Add<Camera_rotation>("camera");
		orbit.target = new GameObject("car").transform;
		orbit.target.localRotation = Quaternion.Euler(0f, 0f, 180f);
		Touches(Finger(0, TouchPhase.Moved, 0f, 0f));
		orbit.LateUpdate();
		// Start from a car rolled 180 degrees; once controle_active is true, a further LateUpdate
		// leaves the yaw at 310.
		Assert.Equal(310f, orbit.transform.eulerAngles.y, 3);
		TouchControl.controle_active = true;
		orbit.LateUpdate();
		Assert.Equal(310f, orbit.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void ClampAngleWrapsOnceThenClamps()
	{
		// -370 and 370 come back into range after one 360 step. -730 is still -370 after one step
		// and is clamped to -20. 100 needs no wrap and is clamped to 80.
		Assert.Equal(-10f, Camera_rotation.ClampAngle(-370f, -20f, 80f));
		Assert.Equal(10f, Camera_rotation.ClampAngle(370f, -20f, 80f));
		Assert.Equal(-20f, Camera_rotation.ClampAngle(-730f, -20f, 80f));
		Assert.Equal(80f, Camera_rotation.ClampAngle(100f, -20f, 80f));
	}

	[Fact]
	public void CameraCirclesTheTargetAndLooksAtTheGround()
	{
		Time.deltaTime = 0.1f;
		CarCamAround around = Add<CarCamAround>("camera");
		around.transform.position = new Vector3(0f, 5f, 0f);
		// With no target yet, LateUpdate leaves the camera's height at 5.
		around.LateUpdate();
		Assert.Equal(5f, around.transform.position.y);
		around.target = new GameObject("car").transform;
		around.target.position = new Vector3(0f, 2f, 0f);
		around.LateUpdate();
		Assert.Equal(3.716f, around.transform.position.x, 3);
		Assert.Equal(4.25f, around.transform.position.y, 3);
		Assert.Equal(-3.346f, around.transform.position.z, 3);
		Assert.Equal(40.36f, around.transform.eulerAngles.x, 2);
	}

	[Fact]
	public void PropSpinsFromARandomStart()
	{
		Rotate prop = Add<Rotate>("prop");
		prop.speed = new Vector3(0f, 90f, 0f);
		prop.Start();
		float start = prop.transform.eulerAngles.y;
		Assert.InRange(start, 0f, 90f);
		Time.deltaTime = 0.02f;
		prop.Update();
		// 90 degrees per second times a 0.02 s frame adds 1.8 degrees.
		Assert.Equal(start + 1.8f, prop.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void ShaderTimerScrollsBothWays()
	{
		SetScrollSpeed scroll = Add<SetScrollSpeed>("backdrop");
		Material material = scroll.gameObject.AddComponent<Renderer>().material = new Material();
		scroll.speed = 2f;
		Time.deltaTime = 0.5f;
		scroll.Update();
		scroll.Update();
		// Each Update adds speed 2 times 0.5 s, so two give 2. With flipDirection set, one more
		// subtracts 1 and leaves 1.
		Assert.Equal(2f, material.GetFloat("_EnvTimer"));
		scroll.flipDirection = true;
		scroll.Update();
		Assert.Equal(1f, material.GetFloat("_EnvTimer"));
	}

	[Fact]
	public void WheelTurnsWithTheFingerAndSpringsBack()
	{
		TouchControl.controle_active = false;
		SteeringControl wheel = Wheel();
		// The finger starts at the top of the wheel (270) and moves to its right (0). That is a
		// quarter turn clockwise on screen: finalangle 90, and x 0.25, which is 90/360. OnGUI runs
		// before x is read, as in the engine's frame order.
		Touches(OnWheel(wheel, TouchPhase.Began, 270f));
		wheel.Update();
		Touches(OnWheel(wheel, TouchPhase.Moved, 0f));
		wheel.Update();
		wheel.OnGUI();
		Assert.Equal(90f, wheel.finalangle, 3);
		Assert.Equal(0.25f, wheel.x, 3);
		Assert.True(TouchControl.controle_active);
		Touches(OnWheel(wheel, TouchPhase.Ended, 0f));
		wheel.Update();
		Touches();
		// One frame with no touches after release takes the wheel back 5 degrees, from 90 to 85.
		wheel.Update();
		Assert.Equal(85f, wheel.finalangle, 3);
	}

	[Theory]
	[InlineData(800, 480, 280f, 165f)]
	[InlineData(480, 320, 160f, 145f)]
	[InlineData(800, 300, 160f, 125f)]
	public void WheelLayoutFitsTheScreen(int width, int height, float size, float touchTop)
	{
		Screen.width = width;
		Screen.height = height;
		SteeringControl wheel = Add<SteeringControl>("wheel");
		// Screen is set before Awake, since rect and touchrect are read straight after it. The
		// last two rows give the same 160 size at different screens.
		wheel.Awake();
		Assert.Equal(size, wheel.rect.width);
		Assert.Equal(touchTop, wheel.touchrect.y);
	}

	[Fact]
	public void WheelWrapsTheSeamStopsAtOneTurnAndReturnsWhenSlidOut()
	{
		SteeringControl wheel = Wheel();
		Touches(OnWheel(wheel, TouchPhase.Began, 10f));
		wheel.Update();
		Touches(OnWheel(wheel, TouchPhase.Moved, 350f));
		wheel.Update();
		// Going from 10 to 350 degrees crosses the seam the short way and reads as -20, not +340.
		Assert.Equal(-20f, wheel.finalangle, 3);
		foreach (float degrees in new float[] { 10f, 100f, 190f, 280f, 10f, 100f })
		{
			Touches(OnWheel(wheel, TouchPhase.Moved, degrees));
			wheel.Update();
		}
		// The six +90 degree moves would total 460 from -20, but the wheel stops at exactly 360.
		Assert.Equal(360f, wheel.finalangle);
		// (700, 400) moves the finger off the wheel. After that frame and one empty frame, the
		// wheel has come back 5 degrees, to 355.
		Touches(Finger(0, TouchPhase.Moved, 700f, 400f));
		wheel.Update();
		Touches();
		wheel.Update();
		Assert.Equal(355f, wheel.finalangle, 3);
	}

	[Fact]
	public void FlipbookLoopsItsTextures()
	{
		TextireAnimate flipbook = Add<TextireAnimate>("backdrop");
		Material material = flipbook.gameObject.AddComponent<Renderer>().material = new Material();
		Texture first = new Texture();
		Texture last = new Texture();
		flipbook.textures = new Texture[] { first, new Texture(), last };
		Time.time = 0.7f;
		flipbook.Update();
		// Time 0.7 shows the last of the three textures and time 1.0 the first. An empty array
		// leaves the material's texture unchanged.
		Assert.Same(last, material.mainTexture);
		Time.time = 1f;
		flipbook.Update();
		Assert.Same(first, material.mainTexture);
		flipbook.textures = new Texture[0];
		Time.time = 0.7f;
		flipbook.Update();
		Assert.Same(first, material.mainTexture);
	}

	[Fact]
	public void PedalsDriveBrakeAndSteerTheCar()
	{
		TouchControl control = Controls();
		Touches(Finger(1, TouchPhase.Stationary, 650f, 50f));
		control.Update();
		Assert.Equal(1, TouchControl.moveCar);
		Assert.True(TouchControl.controle_active);
		// Finger 1 on Acc is dropped when this frame's touches replace it. Braking then sets
		// moveCar to 0 and clears controle_active.
		Touches(Finger(2, TouchPhase.Began, 750f, 50f));
		control.Update();
		Assert.Equal(0, TouchControl.moveCar);
		Assert.True(TouchControl.handbrake);
		Assert.False(TouchControl.controle_active);
		Touches(Finger(2, TouchPhase.Ended, 750f, 50f));
		control.Update();
		Assert.False(TouchControl.handbrake);
		Assert.Equal(0, TouchControl.handbrake_value);
		// The wheel is reached through the transform handed to TouchControl. With finalangle at
		// 90, FixedUpdate gives steerangle 0.25, the same value as the wheel's x.
		SteeringControl wheel = (SteeringControl)control.joystickControl.GetComponent(typeof(SteeringControl));
		wheel.finalangle = 90f;
		wheel.OnGUI();
		control.FixedUpdate();
		Assert.Equal(0.25f, TouchControl.steerangle);
	}

	[Fact]
	public void GearSwapsOnReleaseAndBrakeWinsOverAcc()
	{
		TouchControl control = Controls();
		Touches(Finger(1, TouchPhase.Began, 550f, 50f));
		control.Update();
		Assert.Same(control.forward, control.gear.texture);
		// The gear texture swaps to reverse on Ended, not on Began.
		Touches(Finger(1, TouchPhase.Ended, 550f, 50f));
		control.Update();
		Assert.Same(control.reverse, control.gear.texture);
		Touches(Finger(2, TouchPhase.Began, 650f, 50f));
		control.Update();
		Assert.Equal(-1, TouchControl.moveCar);
		// Copying Acc's inset onto brake puts both buttons under the same finger, and brake wins:
		// moveCar goes from -1 in reverse to 0.
		control.brake.pixelInset = control.Acc.pixelInset;
		control.Update();
		Assert.Equal(0, TouchControl.moveCar);
	}

	[Fact]
	public void BrakeLightsFollowTheBrake()
	{
		TouchControl control = Controls();
		// The Off materials are already in place after Start, before any touch.
		Assert.Same(control.brakelightOff1, light1.material);
		Assert.Same(control.brakelightOff2, light2.material);
		Touches(Finger(1, TouchPhase.Began, 750f, 50f));
		control.Update();
		Assert.Same(control.brakelightOn1, light1.material);
		Assert.Same(control.brakelightOn2, light2.material);
		Touches(Finger(1, TouchPhase.Ended, 750f, 50f));
		control.Update();
		Assert.Same(control.brakelightOff1, light1.material);
		Assert.Same(control.brakelightOff2, light2.material);
	}

	[Fact]
	public void HudScalesToTheScreenAndSitsAtItsPercentages()
	{
		Screen.width = 960;
		Screen.height = 600;
		GUITexture hud = Add<GUITexture>("Acc");
		hud.pixelInset = new Rect(0f, 0f, 200f, 100f);
		UI ui = hud.gameObject.AddComponent<UI>();
		ui.xpercentage = 0.1f;
		ui.ypercentage = 0.2f;
		ui.Awake();
		ui.Update();
		Rect rect = hud.GetScreenRect();
		// 960x600 is half of 1920x1200, so the 200x100 inset becomes 100x50. x is 0.1 × 960 = 96
		// and y is 0.2 × 600 = 120.
		Assert.Equal(96f, rect.x, 3);
		Assert.Equal(120f, rect.y, 3);
		Assert.Equal(100f, rect.width, 3);
		Assert.Equal(50f, rect.height, 3);
	}

	[Fact]
	public void RightAndBottomAnchorsCountFromTheFarEdge()
	{
		// Far-edge anchors give negative offsets: -0.1 × 1920 = -192 and -0.1 × 1200 = -120.
		Assert.Equal(-192f, GUIRelative.xPercentFrom(MUIxAnchor.Right, 1920f, 0.1f), 3);
		Assert.Equal(-120f, GUIRelative.yPercentFrom(MUIyAnchor.Bottom, 1200f, 0.1f), 3);
	}
}
