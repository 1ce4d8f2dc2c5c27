// Stand-in for the Unity engine: objects, components, transforms and their lifecycle messages, as
// plainly as Unity runs them. Only what the app's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o is not null && !o.destroyed;
		}

		public static Object Instantiate(Object original)
		{
			return SceneManager.Clone(original);
		}

		/// <summary>
		/// The rotation argument is ignored in this stub and only the position is applied, unlike
		/// Unity, which sets both on the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = SceneManager.Clone(original);
			GameObjectOf(copy).transform.position = position;
			return copy;
		}

		public static void Destroy(Object o)
		{
			SceneManager.Destroy(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObjectOf(o).kept = true;
		}

		/// <summary>
		/// The object itself, or the object a component sits on.
		/// </summary>
		internal static GameObject GameObjectOf(Object o)
		{
			return (o as GameObject) ?? ((Component)o).gameObject;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		internal bool prefab;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string _name = "New Game Object")
		{
			name = _name;
			// Every object gets a RectTransform in this stub, unlike Unity, where a plain
			// GameObject gets a Transform.
			transform = new RectTransform();
			Attach(transform);
			SceneManager.roots.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !prefab); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) SceneManager.Activate(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (activeInHierarchy) SceneManager.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToList()) SceneManager.Send(c, methodName, value);
		}

		/// <summary>
		/// An active scene object by name, or by a path of names from a root ("Canvas/Panel").
		/// </summary>
		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			IEnumerable<GameObject> found = names.Length > 1 ? SceneManager.roots.Where(g => g.name == names[0]) : SceneManager.All();
			for (int i = 1; i < names.Length; i++)
				found = found.SelectMany(g => g.transform.children).Select(t => t.gameObject).Where(g => g.name == names[i]);
			return found.FirstOrDefault(g => g.activeInHierarchy && g.name == names[names.Length - 1]);
		}

		public static GameObject[] FindGameObjectsWithTag(string _tag)
		{
			return SceneManager.All().Where(g => g.activeInHierarchy && g.tag == _tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			SceneManager.Schedule(this, methodName, time);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			SceneManager.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public Vector3 position
		{
			// World position is only the sum of the parents' local offsets in this stub, unlike
			// Unity, which also applies parent rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else SceneManager.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else SceneManager.roots.Add(gameObject);
			if (worldPositionStays) position = world;
			if (!was && gameObject.activeInHierarchy) SceneManager.Activate(gameObject);
		}

		/// <summary>
		/// Matches only a direct child's exact name in this stub, unlike Unity, where the name may
		/// be a path to a deeper descendant.
		/// </summary>
		public Transform FindChild(string childName)
		{
			return children.FirstOrDefault(t => t.gameObject.name == childName);
		}

		public void SetAsLastSibling()
		{
			List<Transform> siblings = parentTransform != null ? parentTransform.children : null;
			if (siblings == null) return;
			siblings.Remove(this);
			siblings.Add(this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		/// <summary>
		/// World units are screen pixels here.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 worldPosition)
		{
			return worldPosition;
		}
	}

	public class Sprite : Object
	{
		public Sprite(string _name)
		{
			name = _name;
		}
	}

	public class Animator : Behaviour
	{
		public string state = "";

		public void SetTrigger(string trigger)
		{
			state = trigger;
		}

		public void Play(string stateName)
		{
			state = stateName;
		}
	}

	public class CanvasGroup : Behaviour
	{
		public bool blocksRaycasts = true;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored in this stub, unlike Unity, which adds the required
		/// component when this one is added.
		/// </summary>
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}
