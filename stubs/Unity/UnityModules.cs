// Stand-in for Unity's engine (UnityEngine): cameras, rendering, animation, audio, input, screen,
// time, application, the Android bridge and the log. Nothing is drawn or heard: what the device
// would do is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Depth = 3 }
	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }
	public enum TouchPhase { Began, Moved }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		/// <summary>
		/// The enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.sAll)
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.tag == "MainCamera" && c.isLive) return c;
				}
				return null;
			}
		}

		// Pixels per world unit at depth z in front of the camera.
		float pixelsPerUnit(float z)
		{
			float half = orthographic ? orthographicSize : z * Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return Screen.height * 0.5f / half;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float scale = pixelsPerUnit(local.z);
			return new Vector3(Screen.width * 0.5f + local.x * scale, Screen.height * 0.5f + local.y * scale, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float scale = pixelsPerUnit(p.z);
			Vector3 local = new Vector3((p.x - Screen.width * 0.5f) / scale, (p.y - Screen.height * 0.5f) / scale, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader here, created on the first request and cached by name; Unity
		/// returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!sShaders.TryGetValue(name, out s)) sShaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		Dictionary<string, object> mProperties = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; name = shader == null ? string.Empty : shader.name; }
		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			name = source.name;
			mProperties = new Dictionary<string, object>(source.mProperties);
		}

		public void SetTexture(string property, Texture t) { if (property == "_MainTex") mainTexture = t; else mProperties[property] = t; }
		public void SetColor(string property, Color c) { mProperties[property] = c; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];

		/// <summary>
		/// Only vertex positions are merged here, each moved by its instance's matrix; Unity's
		/// CombineMeshes also merges triangles and the other vertex data.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
			List<Vector3> all = new List<Vector3>();
			foreach (CombineInstance c in combine)
				if (c.mesh != null) foreach (Vector3 v in c.mesh.vertices) all.Add(c.transform.MultiplyPoint(v));
			vertices = all.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// The mesh property hands back sharedMesh itself here; in Unity, reading it gives the
		/// filter's own copy, made on first access.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material(Shader.Find("Diffuse"));
		Material mMaterial;

		/// <summary>
		/// A copy of sharedMaterial of this renderer's own, made on first use.
		/// </summary>
		public Material material
		{
			get
			{
				if (mMaterial == null) sharedMaterial = mMaterial = new Material(sharedMaterial);
				return mMaterial;
			}
			set { sharedMaterial = mMaterial = value; }
		}

		/// <summary>
		/// The world bounds of the mesh of this object's MeshFilter.
		/// </summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter == null || filter.sharedMesh == null || filter.sharedMesh.vertices.Length == 0) return new Bounds(transform.position, Vector3.zero);
				Matrix4x4 m = transform.localToWorldMatrix;
				Vector3[] vs = filter.sharedMesh.vertices;
				Bounds b = new Bounds(m.MultiplyPoint(vs[0]), Vector3.zero);
				foreach (Vector3 v in vs) b.Encapsulate(m.MultiplyPoint(v));
				return b;
			}
		}

		internal override Component cloneComponent()
		{
			Renderer r = (Renderer)base.cloneComponent();
			r.mMaterial = null;
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		public float startWidth, endWidth;
		Vector3[] mPoints = new Vector3[0];

		public void SetVertexCount(int count) { Array.Resize(ref mPoints, count); }
		public void SetPosition(int index, Vector3 p) { mPoints[index] = p; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public List<Vector3> points() { return new List<Vector3>(mPoints); }
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	/// <summary>
	/// There is no physics scene: nothing is hit.
	/// </summary>
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			return false;
		}
	}

	public class LensFlare : Behaviour
	{
		public float brightness;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1;
		internal bool mPlaying;
	}

	/// <summary>
	/// Play advances the state's time by speed each frame and stops at either end of the clip.
	/// </summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> mStates = new List<AnimationState>();

		public AnimationClip clip
		{
			get { return mStates.Count > 0 ? mStates[0].clip : null; }
			set { if (this[value.name] == null) mStates.Add(new AnimationState { name = value.name, clip = value }); }
		}

		public AnimationState this[string stateName] { get { return mStates.Find(s => s.name == stateName); } }

		public bool isPlaying { get { return mStates.Exists(s => s.mPlaying); } }

		/// <summary>
		/// Only the named state starts here; Unity's Play by default also stops the other states
		/// playing on the same layer.
		/// </summary>
		public bool Play(string stateName)
		{
			AnimationState state = this[stateName];
			if (state == null) return false;
			state.mPlaying = true;
			return true;
		}

		void Update()
		{
			foreach (AnimationState s in mStates)
			{
				if (!s.mPlaying) continue;
				s.time += s.speed * Time.deltaTime;
				if (s.time >= s.clip.length || s.time <= 0)
				{
					s.mPlaying = false;
					s.time = 0;
				}
			}
		}

		public IEnumerator GetEnumerator() { return mStates.GetEnumerator(); }

		internal override Component cloneComponent()
		{
			Animation a = (Animation)base.cloneComponent();
			a.mStates = mStates.ConvertAll(s => new AnimationState { name = s.name, clip = s.clip, time = s.time, speed = s.speed });
			return a;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float mVolume = 1;
		/// <summary>
		/// Set by Play and cleared only by Stop here; in Unity it also turns false when a clip that
		/// is not looping reaches its end.
		/// </summary>
		public bool isPlaying { get; private set; }

		public float volume
		{
			get { return mVolume; }
			set { mVolume = Mathf.Clamp01(value); Console.WriteLine("audio: volume " + mVolume); }
		}

		public void Play()
		{
			isPlaying = clip != null;
			Console.WriteLine("audio: play " + (clip == null ? "nothing" : clip.name) + (loop ? " (looping)" : string.Empty));
		}

		public void Stop()
		{
			isPlaying = false;
			Console.WriteLine("audio: stop");
		}
	}

	public class GUIStyle { }

	/// <summary>
	/// Immediate-mode GUI: a window calls its function at once; drawing keeps what was drawn last.
	/// </summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color = Color.white;
		public static Texture lastTexture;
		public static Color lastColor;

		public static Rect Window(int id, Rect rect, WindowFunction func, string text, GUIStyle style)
		{
			// Unity runs the window function later in its GUI pass, not inside the GUI.Window
			// call.
			func(id);
			return rect;
		}

		/// <summary>
		/// Does nothing here; Unity moves that window in front of the others.
		/// </summary>
		public static void BringWindowToFront(int id) { }

		public static void DrawTexture(Rect rect, Texture texture)
		{
			lastTexture = texture;
			lastColor = color;
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// Input of the current frame, set by the console device (or a test) and cleared after it.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool[] mouseButtons = new bool[3];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// An axis name missing from axes gives 0 here; Unity throws an ArgumentException for an
		/// axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }

		internal static void clear()
		{
			touches = new Touch[0];
			axes.Clear();
			mouseButtons = new bool[3];
		}
	}

	public static class Screen
	{
		public static int width = 1136;
		public static int height = 640;
		static ScreenOrientation sOrientation = ScreenOrientation.LandscapeLeft;

		public static ScreenOrientation orientation
		{
			get { return sOrientation; }
			set { sOrientation = value; Console.WriteLine("screen: orientation " + value); }
		}
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// A settable field that starts at Player.FRAME; Unity's deltaTime is read-only, measured
		/// each frame and scaled by timeScale.
		/// </summary>
		public static float deltaTime = Player.FRAME;
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;

		public static string persistentDataPath
		{
			get
			{
				// A folder under the system temp path, created on every read; Unity gives a data
				// folder of the application's own.
				string path = Path.Combine(Path.GetTempPath(), "showroom");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit()
		{
			Console.WriteLine("application: quit");
			Player.quit();
		}

		/// <summary>
		/// Writes a blank PNG of the screen's size under persistentDataPath.
		/// </summary>
		public static void CaptureScreenshot(string fileName)
		{
			string path = Path.Combine(persistentDataPath, fileName);
			File.WriteAllBytes(path, Texture2D.blankPng(Screen.width, Screen.height));
			Console.WriteLine("screenshot: " + path);
		}
	}

	/// <summary>
	/// The Java side of the Android player: the current activity prints each call it gets.
	/// </summary>
	public class AndroidJavaObject
	{
		string mClassName;

		public AndroidJavaObject(string className) { mClassName = className; }

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("android: " + mClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject(fieldName);
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Every line logged as an error, for a look after a run.
		/// </summary>
		public static List<string> errors = new List<string>();

		public static void Log(object message) { Console.WriteLine("Log: " + message); }

		public static void LogError(object message)
		{
			errors.Add(message.ToString());
			Console.WriteLine("Error: " + message);
		}
	}
}
