// Stand-in for the Unity engine's services and built-in components: time, scenes, saved settings, phone
// input, camera, physics, GUI, animation, sound and text. Plain, written from what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>A frame is a fixed 1/60 s, scaled by timeScale.</summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int loadedLevel { get { return Host.SceneIndex; } }
		/// <summary>
		/// Always the local network here, unlike Unity, which reports the device's real connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadLevel (string name)
		{
			Host.LoadLater (name);
		}

		public static void LoadLevel (int index)
		{
			Host.LoadLater (index);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int> (StringComparer.Ordinal);

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>A phone's input: one touch at a time, which also drives the mouse button and position. Without Host.TouchScreen the press is the mouse's alone.</summary>
	public static class Input
	{
		public static int touchCount { get { return Host.touch == null || !Host.TouchScreen ? 0 : 1; } }
		public static Vector3 mousePosition { get { return Host.pointer; } }

		public static Touch GetTouch (int index)
		{
			if (index >= touchCount)
				throw new ArgumentException ("Index out of bounds.");
			return Host.touch.Value;
		}

		public static bool GetMouseButtonDown (int button)
		{
			// The button argument is ignored, so every button reads as the one touch, unlike
			// Unity, which tells the buttons apart.
			return Host.touch != null && Host.touch.Value.phase == TouchPhase.Began;
		}

		public static bool GetMouseButton (int button)
		{
			return Host.touch != null && Host.touch.Value.phase != TouchPhase.Ended;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1080 by 1920 screen, unlike Unity, which reports the display's real size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	/// <summary>Looks straight down on the board: screen x is world x, screen y is world z, 100 pixels a unit.</summary>
	public class Camera : Behaviour
	{
		const float PixelsPerUnit = 100f;

		public static Camera main { get { return GameObject.FindWithTag ("MainCamera")?.GetComponent<Camera> (); } }

		public Ray ScreenPointToRay (Vector3 position)
		{
			Vector3 eye = transform.position;
			var origin = new Vector3 (eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit, eye.y, eye.z + (position.y - Screen.height / 2f) / PixelsPerUnit);
			return new Ray (origin, new Vector3 (0f, -1f, 0f));
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 eye = transform.position;
			return new Vector3 ((position.x - eye.x) * PixelsPerUnit + Screen.width / 2f, (position.z - eye.z) * PixelsPerUnit + Screen.height / 2f, eye.y - position.y);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int (LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1f, 1f, 1f);

		/// <summary>The world-aligned box around the turned box.</summary>
		internal void Bounds (out Vector3 min, out Vector3 max)
		{
			Quaternion r = transform.rotation;
			Vector3 c = transform.position, h = size * 0.5f;
			Vector3 a = r * new Vector3 (h.x, 0f, 0f), b = r * new Vector3 (0f, h.y, 0f), d = r * new Vector3 (0f, 0f, h.z);
			var extent = new Vector3 (Math.Abs (a.x) + Math.Abs (b.x) + Math.Abs (d.x), Math.Abs (a.y) + Math.Abs (b.y) + Math.Abs (d.y), Math.Abs (a.z) + Math.Abs (b.z) + Math.Abs (d.z));
			min = c - extent;
			max = c + extent;
		}

		internal bool Hit (Ray ray, float maxDistance, out float distance)
		{
			Bounds (out Vector3 min, out Vector3 max);
			float near = 0f, far = maxDistance;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs (d) < 1E-09f) {
					if (o < min[i] || o > max[i])
						far = -1f;
					continue;
				}
				float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest box that is not a trigger.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			return Host.Raycast (ray, out hitInfo, float.PositiveInfinity, -1);
		}

		/// <summary>Only boxes on the layers of layerMask.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Host.Raycast (ray, out hitInfo, maxDistance, layerMask);
		}
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI
	{
		public static void Label (Rect position, string text, GUIStyle style)
		{
			// Nothing is drawn: the text is only kept in Host.Labels and the position and style
			// are ignored, unlike Unity, which draws the label.
			Host.Labels.Add (text);
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last played.</summary>
		public string state { get; private set; }

		public void Play (string stateName)
		{
			state = stateName;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip)
		{
			// Writes a line naming the clip in place of playing it.
			Debug.Log ("sound: " + (clip == null ? "none" : clip.name));
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Material : Object
	{
		public Color color = new Color (1f, 1f, 1f, 1f);
	}

	public class TextAsset : Object
	{
		public TextAsset (string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem ();

		/// <summary>No UI element lies over the board here.</summary>
		public bool IsPointerOverGameObject (int pointerId)
		{
			return false;
		}
	}
}
