// Stand-in for Unity's engine (UnityEngine): objects, components, transforms and the life cycle
// that the player loop drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { DontRequireReceiver }

	public class Object
	{
		string mName;
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool isNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }
		public static bool operator ==(Object a, Object b) { return isNull(a) ? isNull(b) : !isNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isNull(o); }

		public static void Destroy(Object o) { if (!isNull(o)) Player.sDestroyQueue.Add(o); }

		/// <summary>
		/// Does nothing in this stub; in Unity it keeps the object alive when another scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			// Anything but a GameObject comes back as the very same object, unlike Unity, which
			// makes a copy.
			if (go == null) return original;
			GameObject copy = go.copy(null);
			copy.name = go.name + "(Clone)";
			copy.mIsAsset = false;
			copy.refreshActive();
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> sAll = new List<GameObject>();

		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mActiveInHierarchy;
		internal bool mIsAsset;
		readonly Transform mTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			sAll.Add(this);
			mActiveInHierarchy = activeInHierarchy;
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (mDestroyed || !mActiveSelf) return false;
				Transform p = mTransform.parent;
				return p == null ? !mIsAsset : p.gameObject.activeInHierarchy;
			}
		}

		// Part of an asset (a loaded prefab), which is never in the scene.
		internal bool inAsset { get { return transform.parent == null ? mIsAsset : transform.parent.gameObject.inAsset; } }

		public void SetActive(bool value)
		{
			mActiveSelf = value;
			refreshActive();
		}

		// Runs Awake and OnEnable, or OnDisable, where the object's place in the active scene changed.
		internal void refreshActive()
		{
			bool now = activeInHierarchy;
			if (now != mActiveInHierarchy)
			{
				mActiveInHierarchy = now;
				foreach (Component c in mComponents.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null) continue;
					if (now) b.wake();
					else if (b.enabled) b.call("OnDisable");
				}
			}
			foreach (Transform child in mTransform.children()) child.gameObject.refreshActive();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.mGameObject = this;
			mComponents.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null && mActiveInHierarchy) b.wake();
			return c;
		}

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>();
			collect(list);
			return list.ToArray();
		}

		void collect<T>(List<T> list) where T : class
		{
			foreach (Component c in mComponents)
				if (!c.mDestroyed && c is T) list.Add(c as T);
			foreach (Transform child in mTransform.children())
				if (child.gameObject.mActiveSelf) child.gameObject.collect(list);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// Messages reach an inactive object too, unlike Unity, which sends none to inactive
			// objects; the options argument is ignored.
			foreach (Component c in mComponents.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && !c.mDestroyed) b.call(methodName, value);
			}
		}

		// By name, or by a path whose end is the name ("ContactUI/BackBtn"); the last match wins.
		public static GameObject Find(string name) { return find(name, false); }

		internal static GameObject find(string name, bool withCollider)
		{
			GameObject found = null;
			foreach (GameObject go in sAll.ToArray())
				if (go.activeInHierarchy && ("/" + go.path()).EndsWith("/" + name) && (!withCollider || go.collider != null)) found = go;
			return found;
		}

		internal string path() { return transform.parent == null ? name : transform.parent.gameObject.path() + "/" + name; }

		internal GameObject copy(Transform parent)
		{
			GameObject go = new GameObject(name);
			go.mIsAsset = true;
			go.mActiveSelf = mActiveSelf;
			go.mActiveInHierarchy = false;
			go.layer = layer;
			go.tag = tag;
			go.transform.mParent = parent;
			if (parent != null) parent.mChildren.Add(go.transform);
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (Component c in mComponents)
			{
				if (c is Transform || c.mDestroyed) continue;
				Component clone = c.cloneComponent();
				clone.mGameObject = go;
				if (clone is Behaviour) ((Behaviour)clone).mAwoken = ((Behaviour)clone).mStarted = false;
				go.mComponents.Add(clone);
			}
			foreach (Transform child in transform.children()) child.gameObject.copy(go.transform);
			return go;
		}

		/// <summary>
		/// Destroying calls neither OnDisable nor OnDestroy, unlike Unity, which calls both on the
		/// object's live behaviours.
		/// </summary>
		internal void destroyNow()
		{
			foreach (Transform child in mTransform.children()) child.gameObject.destroyNow();
			foreach (Component c in mComponents) c.mDestroyed = true;
			mDestroyed = true;
			sAll.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public Renderer renderer { get { return mGameObject.renderer; } }

		public T GetComponent<T>() where T : class { return mGameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return mGameObject.GetComponentsInChildren<T>(); }

		internal virtual Component cloneComponent() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		static Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		bool mEnabled = true;
		internal bool mAwoken, mStarted;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (mAwoken && mGameObject.activeInHierarchy)
				{
					call(value ? "OnEnable" : "OnDisable");
					if (value && !mStarted) Player.sStartQueue.Add(this);
				}
			}
		}

		internal void wake()
		{
			if (!mAwoken)
			{
				mAwoken = true;
				call("Awake");
				Player.sStartQueue.Add(this);
			}
			if (mEnabled && !mDestroyed) call("OnEnable");
		}

		// Finds the method by name on this type or its bases, private ones too, as Unity does.
		internal void call(string methodName, object arg = null)
		{
			MethodInfo m = find(GetType(), methodName);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				m.Invoke(this, ps.Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(methodName + ": " + e.InnerException);
			}
		}

		static MethodInfo find(Type type, string methodName)
		{
			string key = type.FullName + "." + methodName;
			MethodInfo m;
			if (sMethods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == methodName && candidate.GetParameters().Length <= 1) { m = candidate; break; }
			sMethods[key] = m;
			return m;
		}

		internal bool isLive { get { return !mDestroyed && mEnabled && mGameObject.activeInHierarchy; } }
	}

	public class Coroutine
	{
		internal IEnumerator mRoutine;
		internal MonoBehaviour mOwner;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Player.sInvokes.Add(new Player.PendingInvoke { mTarget = this, mMethod = methodName, mTime = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Player.sInvokes.RemoveAll(i => i.mTarget == this && i.mMethod == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { mRoutine = routine, mOwner = this };
			// The routine runs to its first yield even when the object is inactive, unlike Unity,
			// which logs an error and does not start it. Here it is then dropped in the next
			// frame's coroutine pass.
			if (Player.step(c)) Player.sCoroutines.Add(c);
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform[] children() { return mChildren.FindAll(c => !c.mDestroyed).ToArray(); }

		public Transform parent
		{
			get { return mParent; }
			set
			{
				// World position and rotation are kept, but localScale is not, so under a scaled
				// parent the world scale changes. Unity adjusts the local scale as well.
				Vector3 pos = position;
				Quaternion rot = rotation;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				position = pos;
				rotation = rot;
				gameObject.refreshActive();
			}
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return mParent == null ? local : mParent.localToWorldMatrix * local;
			}
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.localToWorldMatrix.MultiplyPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get
			{
				Vector3 p = mParent == null ? Vector3.one : mParent.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint(p); }
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		public Transform FindChild(string childName)
		{
			foreach (Transform c in children())
				if (c.name == childName) return c;
			return null;
		}

		public IEnumerator GetEnumerator() { return children().GetEnumerator(); }
	}
}
