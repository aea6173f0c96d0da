// Plays the engine's part: builds the scene the scripts expect, feeds touches from standard input and calls the scripts in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Program
{
	private static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	private static IEnumerator routine;
	private static float resumeAt;

	public static void Main(string[] args)
	{
		// Both a width and a height must be given to replace the 800x480 default; a single
		// argument is ignored, and a non-number throws.
		Screen.width = args.Length > 1 ? int.Parse(args[0]) : 800;
		Screen.height = args.Length > 1 ? int.Parse(args[1]) : 480;
		Time.deltaTime = 0.02f;
		// Only player1 and player1_2 get renderers, under /Player1(Clone)/ContainerBody; the
		// output line reports player1's material.
		GameObject car = new GameObject("Player1(Clone)");
		GameObject body = Child("ContainerBody", car);
		GameObject player1 = Child("player1", body);
		player1.AddComponent<Renderer>();
		Child("player1_2", body).AddComponent<Renderer>();
		Camera_rotation orbit = Add<Camera_rotation>(new GameObject("OrbitCamera"));
		orbit.target = car.transform;
		CarCamAround around = Add<CarCamAround>(new GameObject("CircleCamera"));
		around.target = car.transform;
		around.transform.position = new Vector3(0f, 3f, -5f);
		Rotate prop = Add<Rotate>(new GameObject("Prop"));
		prop.speed = new Vector3(0f, 90f, 0f);
		SetScrollSpeed backdrop = Add<SetScrollSpeed>(new GameObject("Backdrop"));
		backdrop.gameObject.AddComponent<Renderer>().material = new Material { name = "backdrop" };
		backdrop.speed = 0.5f;
		// SetScrollSpeed and TextireAnimate share this object and so its one material, whose
		// _EnvTimer and mainTexture the output line reads.
		TextireAnimate flipbook = Add<TextireAnimate>(backdrop.gameObject);
		flipbook.textures = new Texture[] { Blank("frame0"), Blank("frame1"), Blank("frame2") };
		SteeringControl wheel = Add<SteeringControl>(new GameObject("Wheel"));
		wheel.wheel = Blank("wheel");
		TouchControl control = Add<TouchControl>(new GameObject("Controls"));
		control.Acc1 = Blank("Acc1");
		control.brake1 = Blank("brake1");
		control.forward = Blank("forward");
		control.reverse = Blank("reverse");
		control.Acc = Hud("Acc", control.Acc1, 0.15f, 0.05f);
		control.brake = Hud("brake", control.brake1, 0.3f, 0.05f);
		control.gear = Hud("gear", control.forward, 0.15f, 0.3f);
		control.brakelightOn1 = new Material { name = "brakelightOn1" };
		control.brakelightOff1 = new Material { name = "brakelightOff1" };
		control.brakelightOn2 = new Material { name = "brakelightOn2" };
		control.brakelightOff2 = new Material { name = "brakelightOff2" };
		control.joystickControl = wheel.transform;

		// All Awake calls finish before any Start. Resume then runs the coroutine Start returned
		// up to its first yield, since Time.time and resumeAt are both still 0.
		Call("Awake");
		Call("Start");
		Resume();
		// Frames run with no touches until the coroutine ends, so input is read only afterwards. A
		// 3 s wait at 0.02 s per frame takes about 150 frames. If no Start returns an IEnumerator,
		// this loop is skipped.
		while (routine != null)
		{
			Frame();
		}
		Console.WriteLine("Acc " + Show(control.Acc.GetScreenRect()) + " brake " + Show(control.brake.GetScreenRect()) + " gear " + Show(control.gear.GetScreenRect()));
		// Positions are kept per fingerId across lines, even after Ended, so deltaPosition is the
		// move since that finger was last seen; a new finger gets zero.
		Dictionary<int, Vector2> last = new Dictionary<int, Vector2>();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			List<Touch> touches = new List<Touch>();
			// Touches are split by ';', each as "fingerId Phase x y", for example "0 Began 400
			// 100;1 Moved 650 50". Phase names must match TouchPhase, and a malformed touch
			// throws. An empty line still runs a frame with no touches.
			foreach (string part in line.Split(';', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] f = part.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Touch touch = new Touch();
				touch.fingerId = int.Parse(f[0]);
				touch.phase = Enum.Parse<TouchPhase>(f[1]);
				touch.position = new Vector2(float.Parse(f[2]), float.Parse(f[3]));
				touch.deltaPosition = last.ContainsKey(touch.fingerId) ? touch.position - last[touch.fingerId] : new Vector2(0f, 0f);
				last[touch.fingerId] = touch.position;
				touches.Add(touch);
			}
			Input.touches = touches.ToArray();
			Frame();
			Console.WriteLine(string.Format("{0:F2} moveCar {1} handbrake {2} gear {3} wheel {4:F1} x {5:F3} steer {6:F3} active {7} light {8} orbit {9} around {10} prop {11} timer {12:F2} frame {13}",
				Time.time, TouchControl.moveCar, TouchControl.handbrake, control.gear.texture, wheel.finalangle, wheel.x, TouchControl.steerangle, TouchControl.controle_active,
				player1.renderer.material, Show(orbit.transform.position), Show(around.transform.position), Show(prop.transform.eulerAngles), backdrop.renderer.material.GetFloat("_EnvTimer"), backdrop.renderer.material.mainTexture));
		}
	}

	private static void Frame()
	{
		// Time moves first, so every call in the frame sees the new Time.time. Each phase runs
		// through all scripts, in Add order, before the next phase starts.
		Time.time = Time.time + Time.deltaTime;
		Call("FixedUpdate");
		Call("Update");
		Resume();
		Call("LateUpdate");
		Call("OnGUI");
	}

	// Steps the coroutine that Start returned once its WaitForSeconds has passed.
	private static void Resume()
	{
		if (routine != null && Time.time >= resumeAt)
		{
			if (routine.MoveNext())
			{
				// Every yield must be a WaitForSeconds, or this line throws. A 3 s wait set at
				// time t resumes on the first frame with Time.time >= t + 3.
				resumeAt = Time.time + ((WaitForSeconds)routine.Current).seconds;
			}
			else
			{
				routine = null;
			}
		}
	}

	private static void Call(string name)
	{
		foreach (MonoBehaviour script in scripts)
		{
			// GetMethod with no binding flags finds only public methods, so a non-public Awake or
			// Update is never called.
			MethodInfo method = script.GetType().GetMethod(name);
			object result = method == null ? null : method.Invoke(script, null);
			if (result is IEnumerator)
			{
				// A later script's returned IEnumerator replaces an earlier one, so only one
				// coroutine runs.
				routine = (IEnumerator)result;
			}
		}
	}

	// Every script goes through here, so that Call reaches it.
	private static T Add<T>(GameObject owner) where T : MonoBehaviour, new()
	{
		T script = owner.AddComponent<T>();
		scripts.Add(script);
		return script;
	}

	private static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	// A HUD button 256x256 at 1920x1200, offset from the screen's right edge.
	private static GUITexture Hud(string name, Texture texture, float xpercentage, float ypercentage)
	{
		GameObject button = new GameObject(name);
		// At x = 1, the stub's GetScreenRect puts the inset's left edge at Screen.width.
		button.transform.position = new Vector3(1f, 0f, 0f);
		GUITexture guiTexture = button.AddComponent<GUITexture>();
		guiTexture.texture = texture;
		guiTexture.pixelInset = new Rect(0f, 0f, 256f, 256f);
		UI ui = Add<UI>(button);
		ui.anchorx = MUIxAnchor.Right;
		ui.xpercentage = xpercentage;
		ui.ypercentage = ypercentage;
		return guiTexture;
	}

	private static Texture2D Blank(string name)
	{
		return new Texture2D { name = name };
	}

	private static string Show(Rect r)
	{
		return string.Format("({0:F0}, {1:F0}, {2:F0}, {3:F0})", r.x, r.y, r.width, r.height);
	}

	private static string Show(Vector3 v)
	{
		return string.Format("({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z);
	}
}
