// Stand-in for the Unity engine: objects, components, transforms and the messages that scripts receive.
// Plain, written from what the game's scripts call; Host (Host.cs) plays the frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		internal readonly int id = ++count;
		public string name;

		public static GameObject Instantiate (GameObject original)
		{
			return Instantiate (original, original.transform.position, original.transform.rotation);
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object> ();
			GameObject clone = Copy (original, null, copies);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Object copy in copies.Values)
				if (copy is Component component)
					for (System.Type type = component.GetType (); type != typeof (Component); type = type.BaseType)
						foreach (var field in type.GetFields (System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
							if (field.GetValue (component) is Object value && copies.TryGetValue (value, out Object mapped))
								field.SetValue (component, mapped);
			Host.Enable (clone);
			return clone;
		}

		static GameObject Copy (GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			var clone = new GameObject (parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, layer = original.layer };
			clone.SetActive (original.activeSelf);
			clone.transform.parent = parent;
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localRotation = original.transform.localRotation;
			copies[original] = clone;
			copies[original.transform] = clone.transform;
			foreach (Component component in original.components)
				if (!(component is Transform)) {
					Component copy = component.Copy (clone);
					clone.components.Add (copy);
					copies[component] = copy;
				}
			foreach (Transform child in original.transform)
				Copy (child.gameObject, clone.transform, copies);
			return clone;
		}

		public static void Destroy (Object obj, float t = 0f)
		{
			Host.Destroy ((GameObject)obj, t);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool asset, destroyed;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Host.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (value == active)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (value)
				Host.Enable (this);
			else if (was)
				Host.Prune ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is Behaviour behaviour && activeInHierarchy)
				Host.Enabled (behaviour);
			return component;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}

		public static GameObject Find (string name)
		{
			return Host.Active (o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Host.Active (o => o.tag == tag);
		}

		public static GameObject FindWithTag (string tag)
		{
			return FindGameObjectWithTag (tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy (GameObject owner)
		{
			var copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			if (copy is MonoBehaviour behaviour)
				behaviour.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				if (value && gameObject.activeInHierarchy)
					Host.Enabled (this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Host.StartCoroutine (this, routine);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		Quaternion local = Quaternion.identity;
		Transform up;
		readonly List<Transform> children = new List<Transform> ();

		internal Transform ()
		{
		}

		public Quaternion localRotation {
			get { return local; }
			set { local = value.Normalized (); }
		}

		public Transform parent {
			get { return up; }
			set {
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				if (up != null)
					up.children.Remove (this);
				up = value;
				if (up != null)
					up.children.Add (this);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Vector3 position {
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : Quaternion.Inverse (up.rotation) * (value - up.position); }
		}

		public Quaternion rotation {
			get { return up == null ? local : up.rotation * local; }
			set { localRotation = up == null ? value : Quaternion.Inverse (up.rotation) * value; }
		}

		public int GetChildCount ()
		{
			return children.Count;
		}

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator ()
		{
			for (int i = 0; i < children.Count; i++)
				yield return children[i];
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localRotation = local * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void Translate (Vector3 translation)
		{
			position += rotation * translation;
		}

		public void LookAt (Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation (worldPosition - position);
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
