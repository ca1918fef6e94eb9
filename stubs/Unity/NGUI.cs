// Stand-in for NGUI (the UI toolkit): widgets, NGUITools, buttons, input, tweens, UICamera's event
// delivery, panels, grids, scroll views and NGUIJson. Nothing is drawn; sizes, depths, colours and
// positions are kept as NGUI keeps them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public int depth;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public virtual void MakePixelPerfect() { }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// Where the widget's position lies within its rectangle: (0, 0) bottom left, (1, 1) top right.
	internal Vector2 pivotOffset
	{
		get
		{
			int p = (int)pivot;
			return new Vector2((p % 3) * 0.5f, 1 - (p / 3) * 0.5f);
		}
	}
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced }

	public UIAtlas atlas;
	public string spriteName;
	public Type type = Type.Simple;

	/// <summary>
	/// Takes the size of the sprite's entry in its atlas.
	/// </summary>
	public override void MakePixelPerfect()
	{
		UISpriteData data = atlas == null ? null : atlas.GetSprite(spriteName);
		if (data != null) SetDimensions(data.width, data.height);
	}
}

public class UISlicedSprite : UISprite { }

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ResizeFreely, ResizeHeight }

	public string text = string.Empty;
	public UIFont font;
	public int fontSize = 16;
	public Overflow overflowMethod = Overflow.ShrinkContent;
	public bool multiLine = true;
	public int lineWidth;
	public int maxLineCount;
	public bool supportEncoding = true;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
	public Color effectColor = Color.black;

	public override void MakePixelPerfect() { SetDimensions(Math.Max(1, text.Length) * fontSize, fontSize); }
}

public class UISpriteData
{
	public string name;
	public int x, y, width, height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public Material spriteMaterial;

	public UISpriteData GetSprite(string spriteName) { return spriteList.Find(s => s.name == spriteName); }
}

public class UIFont : MonoBehaviour
{
	public int size = 16;
}

public static class NGUITools
{
	/// <summary>
	/// A new child on the parent's layer, at the origin, scale one.
	/// </summary>
	public static GameObject AddChild(GameObject parent)
	{
		return place(new GameObject(), parent);
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		return place((GameObject)UnityEngine.Object.Instantiate(prefab), parent);
	}

	static GameObject place(GameObject go, GameObject parent)
	{
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A widget on a new child, at the next free depth under the object.
	/// </summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		T widget = AddChild<T>(go);
		widget.depth = depth;
		return widget;
	}

	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = AddWidget<UISprite>(go);
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// One above the deepest widget under the object; 0 where there is none.
	/// </summary>
	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) depth = Math.Max(depth, w.depth);
		return depth + 1;
	}

	/// <summary>
	/// A BoxCollider (the one there, or a new one) around the widgets under the object.
	/// </summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null) box = go.AddComponent<BoxCollider>();
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return box;
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, 0), max = new Vector3(float.MinValue, float.MinValue, 0);
		foreach (UIWidget w in widgets)
		{
			Vector3 p = go.transform.InverseTransformPoint(w.transform.position);
			Vector3 low = p - new Vector3(w.pivotOffset.x * w.width, w.pivotOffset.y * w.height, 0);
			min = Vector3.Min(min, low);
			max = Vector3.Max(max, low + new Vector3(w.width, w.height, 0));
		}
		box.center = (min + max) * 0.5f;
		box.size = max - min;
		return box;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public object functionParameter;

	void OnClick()
	{
		if (enabled) Send();
	}

	/// <summary>
	/// Sends functionName with functionParameter to target, or to this object when it is null.
	/// </summary>
	protected virtual void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, functionParameter, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void OnPress(bool pressed) { show(pressed ? pressedSprite : normalSprite); }

	void show(string spriteName)
	{
		if (target != null) target.spriteName = spriteName;
	}
}

/// <summary>
/// Selecting clears the placeholder, typing fills the label within characterLimit, deselecting
/// with nothing typed puts the placeholder back.
/// </summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int characterLimit;
	string mDefaultText;

	void OnSelect(bool isSelected)
	{
		if (isSelected)
		{
			if (mDefaultText == null) mDefaultText = label.text;
			if (label.text == mDefaultText) label.text = string.Empty;
		}
		else if (label.text.Length == 0) label.text = mDefaultText;
	}

	internal void insert(string text)
	{
		string all = label.text + text;
		label.text = characterLimit > 0 && all.Length > characterLimit ? all.Substring(0, characterLimit) : all;
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong, PingPongOnce }

	public Method method = Method.Linear;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	Style mStyle = Style.Once;
	float mFactor;
	float mDirection = 1;

	/// <summary>
	/// Setting the style restarts the tween from its beginning.
	/// </summary>
	public Style style
	{
		get { return mStyle; }
		set
		{
			mStyle = value;
			mFactor = 0;
			mDirection = 1;
			enabled = true;
		}
	}

	void Update()
	{
		mFactor += mDirection * (duration > 0 ? Time.deltaTime / duration : 1);
		bool finished = false, notify = false;
		if (mFactor >= 1)
		{
			if (mStyle == Style.Loop) mFactor -= 1;
			else
			{
				mFactor = 1;
				finished = mStyle == Style.Once;
				if (mStyle != Style.Once) mDirection = -1;
				notify = mStyle != Style.PingPong;
			}
		}
		else if (mFactor <= 0 && mDirection < 0)
		{
			mFactor = 0;
			mDirection = 1;
			finished = mStyle == Style.PingPongOnce;
		}
		OnUpdate(ease(mFactor), finished);
		if (finished) enabled = false;
		if (notify && eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	float ease(float f)
	{
		if (method == Method.EaseIn) return 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
		if (method == Method.EaseOut) return Mathf.Sin(0.5f * Mathf.PI * f);
		if (method == Method.EaseInOut) return f - Mathf.Sin(f * Mathf.PI * 2f) / (Mathf.PI * 2f);
		return f;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// The object's tween of that type, or a new one, started anew as a Once tween.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.style = Style.Once;
		return tween;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Color c = from * (1f - factor) + to * factor;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.color = c;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

/// <summary>
/// Tweens the local euler angles, each one linearly, as NGUI does.
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tween = Begin<TweenRotation>(go, duration);
		tween.from = go.transform.localRotation.eulerAngles;
		tween.to = rot.eulerAngles;
		return tween;
	}
}

/// <summary>
/// Delivers the console device's taps and typing to the UI, as NGUI's event system does.
/// </summary>
public class UICamera : MonoBehaviour
{
	public static Camera mainCamera;
	public static Camera currentCamera;
	public static GameObject hoveredObject;

	public bool useMouse = true;
	public bool useTouch = true;

	void Awake() { mainCamera = GetComponent<Camera>(); }

	// The UI camera's input, when taps get through; null when they are swallowed.
	static UICamera receiver()
	{
		UICamera ui = mainCamera == null ? null : mainCamera.GetComponent<UICamera>();
		if (ui == null || (!ui.useMouse && !ui.useTouch)) Console.WriteLine("device: input is off, tap swallowed");
		else if (mainCamera.gameObject.collider != null) Console.WriteLine("device: the fade covers the screen, tap swallowed");
		else
		{
			currentCamera = mainCamera;
			return ui;
		}
		return null;
	}

	internal static void tap(GameObject go)
	{
		if (receiver() == null) return;
		hoveredObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		hoveredObject = null;
	}

	internal static void type(GameObject go, string text)
	{
		UIInput input = go.GetComponent<UIInput>();
		if (input == null) Console.WriteLine("device: " + go.name + " takes no text");
		else if (receiver() != null)
		{
			go.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
			input.insert(text);
			go.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIDrawCall
{
	public enum Clipping { None, SoftClip }
}

public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 clipRange;
	public Vector2 clipSoftness;
	public int depth;
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }

	public Vector3 scale = new Vector3(1, 0, 0);
	public Movement movement = Movement.Horizontal;
	public float momentumAmount = 35f;
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
}

public class UIScrollBar : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }

	public Direction direction = Direction.Horizontal;
	public UIWidget backgroundWidget;
	public UIWidget foregroundWidget;
}

/// <summary>
/// Lays its children out in cells, in the update after repositionNow is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	void Update()
	{
		if (!repositionNow) return;
		repositionNow = false;
		int i = 0;
		foreach (Transform child in transform)
		{
			float z = child.localPosition.z;
			child.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(i * cellWidth, 0, z) : new Vector3(0, -i * cellHeight, z);
			i++;
		}
	}
}

public class NGUIJson
{
	/// <summary>
	/// JSON text to Hashtable, ArrayList, double, string, bool or null; null where it is not JSON.
	/// </summary>
	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return convert(doc.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = convert(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(convert(item));
				return list;
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
