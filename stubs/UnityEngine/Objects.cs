// Stands in for the engine's object model: objects, game objects, components, transforms, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of everything the engine owns. A destroyed object compares equal to null.</summary>
	public class Object
	{
		private string m_name = "";

		internal bool m_destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return m_name;
		}

		internal virtual void SetName(string value)
		{
			m_name = value;
		}

		/// <summary>Clones a game object with its components and children (named with "(Clone)"), or any other object.</summary>
		public static Object Instantiate(Object original)
		{
			if (!IsAlive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			if (go == null)
			{
				return original.Copy();
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = GameObject.CloneTree(go, map, null);
			clone.transform.CopyWorldPlacement(go.transform);
			clone.name = go.name + "(Clone)";
			foreach (Object copy in map.Values)
			{
				RemapFields(copy, map);
			}
			Engine.ActivateNew(clone);
			return clone;
		}

		/// <summary>Points every field of a clone that referred into the original tree at the matching clone.</summary>
		private static void RemapFields(Object copy, Dictionary<Object, Object> map)
		{
			for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(copy);
					Object found;
					if (value is Object && map.TryGetValue((Object)value, out found))
					{
						field.SetValue(copy, found);
					}
					else if (value is Object[])
					{
						Array array = (Array)((Array)value).Clone();
						for (int i = 0; i < array.Length; i++)
						{
							Object item = array.GetValue(i) as Object;
							if (item != null && map.TryGetValue(item, out found))
							{
								array.SetValue(found, i);
							}
						}
						field.SetValue(copy, array);
					}
				}
			}
		}

		/// <summary>Destroys the object at the end of the current frame (at once outside a frame).</summary>
		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		/// <summary>Keeps a root game object (or a component's object) alive through Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Component component = target as Component;
			GameObject go = component != null ? component.gameObject : target as GameObject;
			if (go != null)
			{
				go.transform.Root().gameObject.m_keepOnLoad = true;
			}
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		internal static bool IsAlive(Object obj)
		{
			return (object)obj != null && !obj.m_destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			if ((object)y == null)
			{
				return !IsAlive(x);
			}
			if ((object)x == null)
			{
				return !IsAlive(y);
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		public override bool Equals(object other)
		{
			return other is Object ? this == (Object)other : other == null && !IsAlive(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}

	/// <summary>Something attached to a game object.</summary>
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject != null ? m_gameObject.transform : null; }
		}

		internal override string GetName()
		{
			return m_gameObject != null ? m_gameObject.name : base.GetName();
		}

		internal override void SetName(string value)
		{
			if (m_gameObject != null)
			{
				m_gameObject.name = value;
			}
			else
			{
				base.SetName(value);
			}
		}
	}

	public class Behaviour : Component
	{
	}

	/// <summary>A script component: the frame loop sends it its message methods and runs its coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;

		internal bool m_started;

		/// <summary>Runs the routine up to its first yield now; the frame loop goes on with it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}

	/// <summary>What a coroutine may yield to wait.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>A started coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;

		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();

		internal object m_wait;

		internal float m_resumeTime;

		/// <summary>The frame it last ran in; it runs again in a later frame.</summary>
		internal int m_frame;

		internal bool m_done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	/// <summary>AddComponent first adds the named component when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	/// <summary>An object in the scene: a transform plus components, found by name or tag.</summary>
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();

		internal bool m_activeSelf = true;

		/// <summary>Not part of any scene (a prefab the Player made with Engine.MakePrefab).</summary>
		internal bool m_prefab;

		internal bool m_keepOnLoad;

		private Transform m_transform;

		private string m_tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Engine.Register(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		/// <summary>The tag FindGameObjectsWithTag looks for (set by the Player's scenes).</summary>
		public string tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		/// <summary>Scripts of an object made active that were never awoken get Awake now.</summary>
		public bool active
		{
			get { return m_activeSelf; }
			set
			{
				m_activeSelf = value;
				Engine.ActivateNew(this);
			}
		}

		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.parent)
				{
					if (!t.gameObject.m_activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActiveRecursively(bool state)
		{
			SetActiveTree(state);
			Engine.ActivateNew(this);
		}

		private void SetActiveTree(bool state)
		{
			m_activeSelf = state;
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.SetActiveTree(state);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.m_Type0) == null)
				{
					AddComponent(required.m_Type0);
				}
			}
			Component component;
			try
			{
				component = (Component)Activator.CreateInstance(type, true);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				// A script whose constructor throws is logged and not added, as the engine goes on.
				Engine.Report(e.InnerException);
				return null;
			}
			component.m_gameObject = this;
			m_components.Add(component);
			Engine.ActivateNew(this);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in m_components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in m_components)
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>The first component whose class has that name.</summary>
		public Component GetComponent(string type)
		{
			foreach (Component component in m_components)
			{
				if (component.GetType().Name == type)
				{
					return component;
				}
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component component in m_components)
			{
				if (component is T)
				{
					found.Add((T)component);
				}
			}
			return found.ToArray();
		}

		/// <summary>Depth first, this object first; only active objects are searched.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			if (activeInHierarchy)
			{
				CollectInChildren(found);
			}
			return found.ToArray();
		}

		private void CollectInChildren<T>(List<T> found) where T : Component
		{
			if (!m_activeSelf)
			{
				return;
			}
			found.AddRange(GetComponents<T>());
			foreach (Transform child in m_transform.m_children)
			{
				child.gameObject.CollectInChildren(found);
			}
		}

		/// <summary>The first active object of that name in the scene; "a/b" names a path of names.</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.activeInHierarchy && go.MatchesPath(path))
				{
					return go;
				}
			}
			return null;
		}

		private bool MatchesPath(string[] path)
		{
			Transform t = m_transform;
			int i = path.Length - 1;
			// A leading "/" anchors the path at a root object.
			for (; i >= 0 && !(i == 0 && path.Length > 1 && path[0].Length == 0); i--)
			{
				if (t == null || t.gameObject.name != path[i])
				{
					return false;
				}
				t = t.parent;
			}
			return i < 0 || t == null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		/// <summary>Copies this object, its components and its children; map collects original → copy.</summary>
		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, Transform parent)
		{
			GameObject copy = (GameObject)source.Copy();
			copy.m_prefab = false;
			copy.m_keepOnLoad = false;
			copy.m_components = new List<Component>();
			map[source] = copy;
			foreach (Component component in source.m_components)
			{
				Component c = (Component)component.Copy();
				c.m_gameObject = copy;
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null)
				{
					behaviour.m_awoken = false;
					behaviour.m_started = false;
				}
				copy.m_components.Add(c);
				map[component] = c;
			}
			copy.m_transform = (Transform)map[source.m_transform];
			copy.m_transform.m_children = new List<Transform>();
			copy.m_transform.m_parent = parent;
			if (parent != null)
			{
				parent.m_children.Add(copy.m_transform);
			}
			Engine.Register(copy);
			foreach (Transform child in source.m_transform.m_children)
			{
				CloneTree(child.gameObject, map, copy.m_transform);
			}
			return copy;
		}
	}

	/// <summary>Position, rotation and scale, local to the parent.</summary>
	public class Transform : Component
	{
		internal Transform m_parent;

		internal List<Transform> m_children = new List<Transform>();

		private Vector3 m_localPosition;

		private Quaternion m_localRotation = Quaternion.identity;

		private Vector3 m_localScale = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 position
		{
			get { return m_parent != null ? m_parent.TransformPoint(m_localPosition) : m_localPosition; }
			set { m_localPosition = m_parent != null ? m_parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return m_parent != null ? m_parent.rotation * m_localRotation : m_localRotation; }
			set { m_localRotation = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value; }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0f, 0f, 1f); }
		}

		/// <summary>Setting keeps the world position, rotation and (axis by axis) scale.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				// A transform cannot become its own ancestor: the call is refused, as the engine does.
				for (Transform ancestor = value; ancestor != null; ancestor = ancestor.m_parent)
				{
					if (ancestor == this)
					{
						Debug.LogError("Cannot set the parent of " + gameObject.name + " to itself or one of its children");
						return;
					}
				}
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = LossyScale();
				if (m_parent != null)
				{
					m_parent.m_children.Remove(this);
				}
				m_parent = value;
				if (value != null)
				{
					value.m_children.Add(this);
					Vector3 parentScale = value.LossyScale();
					m_localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
				}
				else
				{
					m_localScale = worldScale;
				}
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 TransformPoint(Vector3 position)
		{
			Vector3 scaled = new Vector3(position.x * m_localScale.x, position.y * m_localScale.y, position.z * m_localScale.z);
			Vector3 local = m_localRotation * scaled + m_localPosition;
			return m_parent != null ? m_parent.TransformPoint(local) : local;
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		internal Vector3 InverseTransformPoint(Vector3 position)
		{
			Vector3 local = m_parent != null ? m_parent.InverseTransformPoint(position) : position;
			Vector3 unrotated = Quaternion.Inverse(m_localRotation) * (local - m_localPosition);
			return new Vector3(Divide(unrotated.x, m_localScale.x), Divide(unrotated.y, m_localScale.y), Divide(unrotated.z, m_localScale.z));
		}

		private Vector3 LossyScale()
		{
			Vector3 parentScale = m_parent != null ? m_parent.LossyScale() : Vector3.one;
			return new Vector3(m_localScale.x * parentScale.x, m_localScale.y * parentScale.y, m_localScale.z * parentScale.z);
		}

		private static float Divide(float a, float b)
		{
			return b != 0f ? a / b : 0f;
		}

		internal Transform Root()
		{
			return m_parent != null ? m_parent.Root() : this;
		}

		/// <summary>A root copy sits where the original sits in the world.</summary>
		internal void CopyWorldPlacement(Transform original)
		{
			m_localPosition = original.position;
			m_localRotation = original.rotation;
		}
	}
}
