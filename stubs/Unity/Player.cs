// Stand-in for Unity's player: the frame loop that runs the components, and the console device
// that stands in for the phone's screen and touch (commands read one a line).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;

namespace UnityEngine
{
	public static class Player
	{
		internal class PendingInvoke
		{
			public MonoBehaviour mTarget;
			public string mMethod;
			public float mTime;
		}

		public const float FRAME = 1f / 60f;
		public const float FIXED_STEP = 0.02f;

		internal static List<Object> sDestroyQueue = new List<Object>();
		internal static List<Behaviour> sStartQueue = new List<Behaviour>();
		internal static List<PendingInvoke> sInvokes = new List<PendingInvoke>();
		internal static List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static bool sQuit;
		static float sFixedAccumulator;

		/// <summary>
		/// True: frames keep the pace of real time (the console device). False: as fast as they run
		/// (tests).
		/// </summary>
		public static bool mRealTime = false;

		/// <summary>
		/// Empties the scene and the queues, as a fresh start of the player.
		/// </summary>
		public static void reset()
		{
			foreach (GameObject go in GameObject.sAll.ToArray()) if (!go.inAsset) go.destroyNow();
			sDestroyQueue.Clear();
			sStartQueue.Clear();
			sInvokes.Clear();
			sCoroutines.Clear();
			sQuit = false;
			mRealTime = false;
			sFixedAccumulator = 0;
			Time.time = 0;
			Input.clear();
			UICamera.hoveredObject = null;
		}

		public static void runFrame()
		{
			// Every frame advances the clock by exactly 1/60 s, however long it really took,
			// unlike Unity, whose deltaTime is measured. Against 0.02 s fixed steps this gives
			// about five FixedUpdate calls in six frames.
			Time.deltaTime = FRAME;
			Time.time += FRAME;
			runStarts();

			sFixedAccumulator += FRAME;
			while (sFixedAccumulator >= FIXED_STEP)
			{
				Time.deltaTime = FIXED_STEP;
				callAll("FixedUpdate");
				sFixedAccumulator -= FIXED_STEP;
			}
			Time.deltaTime = FRAME;
			callAll("Update");
			foreach (PendingInvoke i in sInvokes.FindAll(i => i.mTime <= Time.time))
			{
				sInvokes.Remove(i);
				if (!i.mTarget.mDestroyed && i.mTarget.gameObject.activeInHierarchy) i.mTarget.call(i.mMethod);
			}

			foreach (Coroutine c in sCoroutines.ToArray())
			{
				// A coroutine that yields a WWW resumes only once the download is done. Any other
				// yielded value, a WaitForSeconds too, resumes it on the next frame, unlike Unity,
				// which waits out the delay.
				WWW waiting = c.mRoutine.Current as WWW;
				if (c.mOwner.mDestroyed || !c.mOwner.gameObject.activeInHierarchy) sCoroutines.Remove(c);
				else if ((waiting == null || waiting.isDone) && !step(c)) sCoroutines.Remove(c);
			}

			callAll("LateUpdate");
			callAll("OnGUI");

			List<Object> destroys = new List<Object>(sDestroyQueue);
			sDestroyQueue.Clear();
			foreach (Object o in destroys)
			{
				GameObject go = o as GameObject;
				if (go != null)
				{
					if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
					go.destroyNow();
				}
				else
				{
					o.mDestroyed = true;
					Component c = o as Component;
					if (c != null) c.gameObject.mComponents.Remove(c);
				}
			}
			Input.clear();
		}

		public static void runFrames(float seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			int frames = Mathf.RoundToInt(seconds / FRAME);
			for (int i = 0; i < frames && !sQuit; i++)
			{
				runFrame();
				if (mRealTime)
				{
					int ahead = (int)((i + 1) * FRAME * 1000 - clock.ElapsedMilliseconds);
					if (ahead > 0) Thread.Sleep(ahead);
				}
			}
		}

		static void runStarts()
		{
			while (sStartQueue.Count > 0)
			{
				List<Behaviour> pending = new List<Behaviour>(sStartQueue);
				sStartQueue.Clear();
				bool started = false;
				foreach (Behaviour b in pending)
				{
					if (b.mStarted || b.mDestroyed) continue;
					if (!b.isLive) { sStartQueue.Add(b); continue; }
					b.mStarted = true;
					started = true;
					b.call("Start");
				}
				if (!started) break;
			}
		}

		static void callAll(string method)
		{
			foreach (GameObject go in GameObject.sAll.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.mComponents.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.mStarted && b.isLive) b.call(method);
				}
			}
		}

		// Runs a coroutine to its next yield; false once it has ended.
		internal static bool step(Coroutine c)
		{
			try
			{
				return c.mRoutine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
				return false;
			}
		}

		internal static void quit() { sQuit = true; }

		/// <summary>
		/// The console device: runs frames at the pace of real time and takes one command a line
		/// until quit, the end of input or Application.Quit.
		/// </summary>
		public static void run(TextReader input)
		{
			mRealTime = true;
			runFrames(FRAME);
			Queue<string> lines = new Queue<string>();
			bool ended = false;
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = input.ReadLine()) != null) lock (lines) lines.Enqueue(line);
				lock (lines) ended = true;
			});
			reader.IsBackground = true;
			reader.Start();
			while (!sQuit)
			{
				string line = null;
				bool done;
				lock (lines)
				{
					if (lines.Count > 0) line = lines.Dequeue();
					done = ended && line == null;
				}
				if (done) break;
				if (line == null) runFrames(FRAME);
				else command(line);
			}
		}

		public static void command(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			string arg = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "quit":
					sQuit = true;
					return;
				case "show":
					show();
					return;
				case "wait":
					runFrames(number(arg));
					return;
				case "tap":
				case "type":
					GameObject target = GameObject.find(arg, true);
					if (target == null) Console.WriteLine("device: nothing named " + arg);
					else if (words[0] == "tap") UICamera.tap(target);
					else UICamera.type(target, words.Length > 2 ? words[2] : string.Empty);
					break;
				case "drag":
					Input.mouseButtons[1] = true;
					Input.axes["Mouse X"] = number(arg);
					Input.axes["Mouse Y"] = words.Length > 2 ? number(words[2]) : 0;
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
						Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(Screen.width / 2, Screen.height / 2) } };
					break;
				case "wheel":
					Input.axes["Mouse ScrollWheel"] = number(arg);
					break;
				default:
					Console.WriteLine("device: unknown command " + words[0]);
					return;
			}
			runFrames(FRAME);
		}

		static float number(string s)
		{
			float f;
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0;
		}

		static void show()
		{
			foreach (GameObject go in GameObject.sAll.ToArray())
			{
				if (go.transform.parent == null) showTree(go);
			}
		}

		static void showTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			string what = string.Empty;
			foreach (Component c in go.mComponents)
			{
				if (c is UILabel) what += " label \"" + ((UILabel)c).text + "\"";
				else if (c is UISprite) what += " sprite " + ((UISprite)c).spriteName;
				else if (c is LineRenderer) what += " line " + string.Join(" ", ((LineRenderer)c).points().ConvertAll(p => p.ToString()));
				else if (c is Camera) what += " camera at " + go.transform.position;
			}
			Console.WriteLine(go.path() + " " + go.transform.localPosition + what);
			foreach (Transform child in go.transform.children()) showTree(child.gameObject);
		}
	}
}
