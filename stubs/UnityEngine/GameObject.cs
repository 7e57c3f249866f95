// Stand-in for the Unity engine's objects and components (UnityEngine), which can't be had outside Unity:
// only the members that the game, the player and the tests call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public override string ToString() => name + " (" + GetType().Name + ")";

		/// <summary>
		/// Unity only destroys an object after the current Update loop, but this stub marks a
		/// GameObject and removes it from the list at once. A component passed here is only marked
		/// as destroyed and stays on its object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			GameObject.all.Remove(obj as GameObject);
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		// The components of type T on the active objects, in the order the objects were made.
		public static T[] FindObjectsOfType<T>() where T : Component =>
			GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => all.Find(o => o.activeSelf && o.name == name);

		// Calls the method on each of the object's scripts, private ones too; false when none has it.
		public bool SendMessage(string methodName)
		{
			// Unity's SendMessage returns nothing, and by default it logs an error when no script
			// has the method; this stub returns whether any component received the call.
			bool received = false;
			foreach (Component component in components.ToArray())
				received |= Engine.Call(component, methodName);
			return received;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play() => System.Console.WriteLine("Sound: plays " + clip.name);

		public void Stop() => System.Console.WriteLine("Sound: stops " + clip.name);
	}

	public class Sprite : Object
	{
		public Rect rect;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
	}

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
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
	}
}
