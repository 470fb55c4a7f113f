// Stand-in for the Unity engine's object model (objects, components, scripts, transforms): only the
// members the game's scripts, the example and the tests call. A plain replacement, not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

		/// <summary>Copies an object with its components and children under parent.</summary>
		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				// A shallow copy: the copied fields still point at the original's objects, unlike
				// Unity, which remaps references within the cloned hierarchy.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour script)
					script.started = false;
				copy.components.Add(k);
			}
			foreach (Transform child in original.transform.children.ToList())
				Instantiate(child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>Removes an object and its children from the scene: no more Update, contacts or invokes.</summary>
		public static void Destroy(GameObject obj)
		{
			// Destruction here is immediate, unlike Unity, which finishes it at the end of the
			// current frame.
			foreach (Transform child in obj.transform.children.ToList())
				Destroy(child.gameObject);
			obj.transform.parent = null;
			Engine.objects.Remove(obj);
			foreach (Component c in obj.components)
				c.destroyed = true;
			obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake or OnEnable is called here, unlike Unity, which calls them as the component
			// is added.
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T GetComponentInParent<T>() where T : class
		{
			T c = GetComponent<T>();
			return c != null || transform.parent == null ? c : transform.parent.gameObject.GetComponentInParent<T>();
		}

		public void SetActive(bool value)
		{
			// Only the flag changes; OnEnable and OnDisable are not called, unlike in Unity.
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.target == this && i.method == methodName);
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		internal Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale, false);

		/// <summary>A child's world position is its parent's plus localPosition scaled by the parent's scale.</summary>
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + Scale(localPosition, parent.lossyScale, false);
			set => localPosition = parent == null ? value : Scale(value - parent.position, parent.lossyScale, true);
		}

		/// <summary>
		/// Fixed axes that ignore any rotation, unlike Unity, whose right and up turn with the
		/// transform.
		/// </summary>
		public Vector3 right => new Vector3(1f, 0f, 0f);
		public Vector3 up => new Vector3(0f, 1f, 0f);

		static float Scale(float a, float s, bool divide) => !divide ? a * s : s == 0f ? 0f : a / s;
		static Vector3 Scale(Vector3 a, Vector3 s, bool divide) => new Vector3(Scale(a.x, s.x, divide), Scale(a.y, s.y, divide), Scale(a.z, s.z, divide));
	}
}
