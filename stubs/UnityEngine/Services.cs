// Stand-in for the Unity engine's services as the game's scripts call them (UnityEngine: Time,
// Input, Screen, GUI, Resources, PlayerPrefs, Application, Debug, Handheld, the Android plug-in
// bridge, audio, physics bodies, Animator, MeshFilter, Camera). Nothing is rendered, simulated or
// played: what the game asks for is recorded in Host for the host to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum TouchPhase { Began, Moved, Ended }
	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// An Android device: touches and keys, no mouse.
	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetMouseButton(int button) { return false; }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft }

	public static class Screen
	{
		public static int width = 768;
		public static int height = 1280;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public FontStyle fontStyle;
	}

	// Records what is drawn in this frame's Host.drawn.
	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image)
		{
			if (image == null) Debug.Log("null texture passed to GUI.DrawTexture");
			else Host.drawn.Add(new Drawn { what = image.name, rect = position });
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Host.drawn.Add(new Drawn { what = text, rect = position, style = style });
		}
	}

	public class Texture : Object
	{
	}

	// Keeps its pixels (one mip level), so that a texture can be copied and darkened.
	public class Texture2D : Texture
	{
		Color[] _pixels;

		public Texture2D(int width, int height)
		{
			_pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
		}

		public int mipmapCount { get { return 1; } }
		public Color[] GetPixels(int miplevel) { return (Color[])_pixels.Clone(); }
		public void SetPixels(Color[] colors, int miplevel) { _pixels = (Color[])colors.Clone(); }
		public void Apply() { }

		internal override Object Copy()
		{
			return new Texture2D(0, 0) { name = name + "(Clone)", _pixels = GetPixels(0) };
		}
	}

	public class Font : Object
	{
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	// Reads the Resources folder copied beside the program: a layout or text gives a TextAsset, a
	// .png a blank Texture2D named by its path, a .ttf a Font; anything absent gives null.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			switch (Path.GetExtension(file))
			{
				case ".png": return new Texture2D(1, 1) { name = path };
				case ".ttf": return new Font { name = path };
				default: return new TextAsset { name = path, bytes = File.ReadAllBytes(file) };
			}
		}
	}

	// Kept for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }

		public static void LoadLevelAdditive(string name)
		{
			Host.levels.Add(name);
			if (Host.levelLoader != null) Host.levelLoader(name);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.logs.Add(message.ToString()); }
	}

	public enum AndroidActivityIndicatorStyle { Large }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	// The Android plug-in: each static call is recorded in Host.calls as "class.method(args)".
	public class AndroidJavaObject
	{
		readonly string _name;

		public AndroidJavaObject(string className) { _name = className; }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }

		public void CallStatic(string methodName, params object[] args)
		{
			Host.calls.Add(_name + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public override string ToString() { return _name; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AudioClip : Object
	{
	}

	// Records each clip in Host.played with the listener volume it would be heard at.
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Host.played.Add((clip, AudioListener.volume)); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	// Physics is not simulated: a body keeps its velocity and the force added to it, and
	// collisions reach scripts only when the host sends them.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 force;
		public void AddForce(Vector3 f) { force += f; }
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collision(Collider collider) { this.collider = collider; }
		public Collider collider { get; private set; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0f, -9.81f);
	}

	public class Animator : Behaviour
	{
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	// Orthographic: the screen spans 2 * orthographicSize world units in height around the camera.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize * 2f, w = h * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * w, c.y + (p.y / Screen.height - 0.5f) * h, c.z + p.z);
		}
	}
}
