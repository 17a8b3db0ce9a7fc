// Stand-in for the Unity engine, not Unity's code: only the members the game's scripts call, and Host,
// the part Unity keeps to itself (the scene's objects, the scenes LoadScene builds, the frame loop), which examples/Play drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject go = new GameObject(original.name + "(Clone)");
			go.tag = original.tag;
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach (Component c in original.components)
			{
				Component clone = c.Clone();
				clone.gameObject = go;
				go.components.Add(clone);
			}
			foreach (Component c in go.components)
			{
				Host.Enter(c);
			}
			return go;
		}

		public static void DestroyImmediate(GameObject obj)
		{
			Host.objects.Remove(obj);
		}

		public static void DontDestroyOnLoad(GameObject target)
		{
			target.kept = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform = new Transform();
		public bool activeSelf = true;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Here this only sets the flag, whereas Unity also calls OnEnable or OnDisable when
			// the state changes.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (Host.objects.Contains(this))
			{
				// Awake and OnEnable run even on an inactive object in this stub, whereas Unity
				// defers them until the object is activated.
				Host.Enter(c);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public void SendMessage(string methodName)
		{
			// This calls the method on every component that has it, and says nothing if none does.
			// By default Unity reports an error when there is no receiver.
			foreach (Component c in components.ToArray())
			{
				Host.Call(c, methodName);
			}
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			Vector3 e = rotation.eulerAngles;
			// This adds and wraps each angle and ignores relativeTo. Unity composes the rotations,
			// so results can differ once several axes turn.
			rotation.eulerAngles = new Vector3((e.x + x) % 360, (e.y + y) % 360, (e.z + z) % 360);
		}

		public void SetParent(Transform p)
		{
			parent = p;
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
		}
	}

	// Keeps the euler angles it was made from.
	public struct Quaternion
	{
		/// <summary>
		/// An angle of -90 stays -90 here, where Unity reads back 270.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Texture : Object
	{
	}

	public class Material
	{
		public Texture mainTexture;
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone()
		{
			Renderer clone = (Renderer)base.Clone();
			clone.material = new Material { mainTexture = material.mainTexture, color = material.color };
			return clone;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Host
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		// An object kept out of the scene, to be cloned by Instantiate.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			objects.Remove(go);
			return go;
		}

		// Start once before a behaviour's first Update, then Update, for the active objects of the scene.
		public static void Frame()
		{
			foreach (string message in new string[] {"Start", "Update"})
			{
				foreach (GameObject go in objects.ToArray())
				{
					foreach (Component c in go.components.ToArray())
					{
						if (c is MonoBehaviour b && b.started == (message == "Update") && objects.Contains(go) && go.activeInHierarchy)
						{
							b.started = true;
							Call(b, message);
						}
					}
				}
			}
		}

		internal static void Enter(Component c)
		{
			Call(c, "Awake");
			Call(c, "OnEnable");
		}

		internal static void Call(Component c, string message)
		{
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color;
	}

	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private Action calls;

		public void AddListener(Action call)
		{
			calls += call;
		}

		public void Invoke()
		{
			calls?.Invoke();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Drops the scene's objects but those given to DontDestroyOnLoad, and builds the named scene.
		public static void LoadScene(string sceneName)
		{
			// This builds the scene within the call, whereas Unity completes a LoadScene on the
			// next frame.
			Host.objects.RemoveAll(go => !go.kept);
			Host.scenes[sceneName]();
		}
	}
}
