// A plain stand-in for the Unity engine, not Unity's code: the objects and components the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class Object
	{
		public string name;

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		private static List<GameObject> all = new List<GameObject>();
		private List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public Renderer renderer
		{
			get { return (Renderer)GetComponent(typeof(Renderer)); }
		}

		// The host's: the scene is built in code.
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		// "/A/B/C" is a root object A and its children down to C; the newest match wins.
		public static GameObject Find(string path)
		{
			for (int i = all.Count - 1; i >= 0; i--)
			{
				string p = "";
				for (Transform t = all[i].transform; t != null; t = t.parent)
				{
					p = "/" + t.gameObject.name + p;
				}
				if (p == path)
				{
					return all[i];
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.renderer; }
		}

		public GUITexture guiTexture
		{
			get { return (GUITexture)GetComponent(typeof(GUITexture)); }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component
	{
	}

	// Positions are not composed through parent: it only names the hierarchy.
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position;
		public Quaternion localRotation = Quaternion.Euler(0f, 0f, 0f);

		public Vector3 eulerAngles
		{
			get { return localRotation.eulerAngles; }
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return localRotation * direction;
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			float pitch = -Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z));
			localRotation = Quaternion.Euler(pitch * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Material : Object
	{
		private Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture;

		public void SetFloat(string propertyName, float value)
		{
			floats[propertyName] = value;
		}

		// The host's.
		public float GetFloat(string propertyName)
		{
			return floats[propertyName];
		}
	}

	// Textures are named blank placeholders: no pixels.
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;

		// The inset moved by position in viewport units, in screen pixels with y from the bottom.
		public Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}
}
