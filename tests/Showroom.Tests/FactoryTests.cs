/*
 * Each test starts a scene, builds widgets with the _F_ factories under a plain root, and checks
 * the sizes, depths, sprite names and layout they set. It then drives taps, typing and waits
 * through Scene.device. Calls records the messages that buttons and tweens send, and Items fills
 * grids with three children.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The _F_ factories build what their code says, and what they build answers taps and tweens.
/// </summary>
public class FactoryTests
{
	static UIAtlas atlas(string name) { return ResourceCache.getInstance().atlas("Image/" + name); }

	[Fact]
	public void ButtonsCarryTheirSpritesDepthsAndMessages()
	{
		Scene.start();
		Calls root = Calls.make("root");
		NGUITools.AddWidget<UISprite>(root.gameObject);
		// The message "hit" with its integer argument comes back as "hit 1" to "hit 5" when the
		// five objects are tapped below.
		UISprite background = _F_Button.buttonWithTexture(root.gameObject, "tex", atlas("pic_menu"), "td", root.gameObject, "hit", 1).GetComponentInChildren<UISprite>();
		Assert.Equal(0, background.depth);
		Assert.Equal(100, background.width);
		GameObject image = _F_Button.imageButton(root.gameObject, "img", atlas("pic_ui_group"), "btn_ani", root.gameObject, "hit", 2);
		// Image buttons take hover and normal sprites by adding _h and _n to the base name; on
		// Android the hover sprite is the normal one as well.
		Assert.Equal("btn_ani_h", image.GetComponent<UIImageButton>().hoverSprite);
		Assert.Equal(50, image.GetComponentInChildren<UISprite>().height);
		GameObject both = _F_Button.buttonWithLab(root.gameObject, "both", atlas("pic_menu"), "yy", root.gameObject, "hit", 3, "Go");
		Assert.Equal("[ffffff]Go", both.GetComponentInChildren<UILabel>().text);
		// The button's label sits one depth above its sprite, and its text gets the white colour
		// prefix.
		Assert.Equal(both.GetComponentInChildren<UISprite>().depth + 1, both.GetComponentInChildren<UILabel>().depth);
		_F_Button.buttonWithLab(root.gameObject, "lab", "Go", "hit", root.gameObject, 4);
		// _F_TouchObj gives a collider sized by its third argument; the functionType of
		// _F_ButtonMessage is the number sent with the message, here 5.
		_F_TouchObj.init(root.gameObject, new Vector3(1, 2, 0), new Vector3(50, 60, 0), "touch").AddComponent<_F_ButtonMessage>().functionType = 5;
		_F_ButtonMessage typed = Scene.find("root/touch").GetComponent<_F_ButtonMessage>();
		typed.functionName = "hit";
		typed.target = root.gameObject;
		Assert.Equal(new Vector3(50, 60, 0), typed.GetComponent<BoxCollider>().size);

		Scene.device("tap root/tex", "tap root/img", "tap root/both", "tap root/lab", "tap root/touch");
		Assert.Equal(new[] { "hit 1", "hit 2", "hit 3", "hit 4", "hit 5" }, root.mCalls);
		Assert.Equal("btn_ani_n", image.GetComponentInChildren<UISprite>().spriteName);

		Application.platform = RuntimePlatform.Android;
		Assert.Equal("btn_ani_n", _F_Button.imageButton(root.gameObject, "phone", atlas("pic_ui_group"), "btn_ani", root.gameObject, "hit", 6).GetComponent<UIImageButton>().hoverSprite);
	}

	[Fact]
	public void LabelsSpritesInputsAndWidgetsTakeTheirArguments()
	{
		Scene.start();
		GameObject root = new GameObject("root");
		// Layer 5 on the root carries over to a child made with addChild and a name.
		root.layer = 5;
		UILabel label = _F_Label.labWithTexture(root, "hi", UIWidget.Pivot.Left);
		Assert.Equal(24, label.font.size);
		Assert.Equal(UIWidget.Pivot.Left, label.pivot);
		Assert.Equal(100, _F_Sprite.spriteWithTexture(root, atlas("pic_menu"), "yy").height);

		UIInput plain = _F_Input.input(root, "plain", atlas("pic_menu"), "tj", "your name").GetComponent<UIInput>();
		Assert.Equal("your name", plain.label.text);
		// Without a width the input's label wraps at 394; the overload that takes a number uses
		// it, here 350.
		Assert.Equal(394, plain.label.lineWidth);
		UIInput wide = _F_Input.input(root, "wide", atlas("pic_menu"), "tj", 350, "say").GetComponent<UIInput>();
		Assert.Equal(350, wide.label.lineWidth);
		Scene.device("type root/wide hello");
		Assert.Equal("hello", wide.label.text);

		// The number becomes local z, held between 0 and 100: -5 gives 0 and 150 gives 100.
		Assert.Equal(0, _F_Widget.addChild<UIPanel>(root, -5).transform.localPosition.z);
		Assert.Equal(100, _F_Widget.addChild<UIPanel>(root, 150).transform.localPosition.z);
		Assert.Equal("named", _F_Widget.addChild<UIPanel>(root, 50, "named").name);
		Assert.Equal(5, _F_Widget.addChild<UIPanel>(root, "layered").gameObject.layer);
		GameObject font = _F_Widget.addChildWithPrefab(root, (GameObject)ResourceCache.getInstance().load("Font/SIMHEI", typeof(GameObject)), "font");
		Assert.Equal(24, font.GetComponent<UIFont>().size);
	}

	[Fact]
	public void GridsScrollViewsAndScrollBarsLayOutTheirItems()
	{
		Scene.start();
		GameObject root = new GameObject("root");
		// The grid is built at twice the 1136 width, so its 800-wide clip range comes out as 1600;
		// the width is restored straight after.
		Screen.width = 2272;
		GameObject grid = _F_Grid.gridWithObjects(root, UIGrid.Arrangement.Horizontal, new Vector4(0, 0, 800, 400), new Vector2(4, 4), new Vector2(120, 80), new Items());
		Screen.width = 1136;
		UIScrollBar bar = _F_ScrollBar.scrollBarWithObject(root, UIScrollBar.Direction.Vertical, atlas("pic_menu"), "td", atlas("pic_menu"), "dd");
		GameObject list = _F_ScrollView.gridWithObjects(root, UIGrid.Arrangement.Vertical, new Vector4(0, 0, 800, 400), new Vector2(4, 4), new Vector2(120, 80), new Items(), bar);
		Scene.device("wait 0.05");

		Assert.Equal(1600, grid.transform.parent.GetComponent<UIPanel>().clipRange.z);
		Assert.Equal(UIScrollView.Movement.Horizontal, grid.transform.parent.GetComponent<UIScrollView>().movement);
		// Items sit one cell apart: item2 is 2 × 120 = 240 across in the horizontal grid and 2 ×
		// 80 = 160 down, so -160, in the vertical list.
		Assert.Equal(240, grid.transform.FindChild("item2").localPosition.x);
		Assert.Equal(-160, list.transform.FindChild("item2").localPosition.y);
		Assert.Same(bar, list.transform.parent.GetComponent<UIScrollView>().verticalScrollBar);
		Assert.Equal(new Vector2(4, 4), list.transform.parent.GetComponent<UIPanel>().clipSoftness);
		Assert.Equal(bar.backgroundWidget.depth + 1, bar.foregroundWidget.depth);
		// The vertical bar's thumb is 22 wide and as tall as the 400-high view.
		Assert.Equal(new[] { 22, 400 }, new[] { bar.foregroundWidget.width, bar.foregroundWidget.height });
	}

	[Fact]
	public void AnimationsTweenTheirTargetsAndCallBack()
	{
		Scene.start();
		Calls calls = Calls.make("calls");
		UILabel label = _F_Label.labWithTexture(new GameObject("root"), "hi", UIWidget.Pivot.Center);
		// All three tweens run for 0.5 seconds on one label. Halfway through, the move is at 50 of
		// 100, and each tween sends done once when it ends.
		_F_Animate.moveTo(label.gameObject, calls.gameObject, "done", Vector3.zero, new Vector3(100, 0, 0), 0.5f);
		_F_Animate.scaleTo(label.gameObject, calls.gameObject, "done", Vector3.one, new Vector3(2, 2, 2), 0.5f);
		_F_Animate.fadeOut(label.gameObject, calls.gameObject, "done", 0.5f);
		Scene.device("wait 0.25");
		Assert.Equal(50, label.transform.localPosition.x, 0);
		Scene.device("wait 0.3");
		Assert.Equal(new Vector3(100, 0, 0), label.transform.localPosition);
		Assert.Equal(new Vector3(2, 2, 2), label.transform.localScale);
		Assert.Equal(0, label.color.r);
		Assert.Equal(new[] { "done", "done", "done" }, calls.mCalls);

		_F_Animate.fadeIn(label.gameObject, calls.gameObject, "done", 0.5f);
		Scene.device("wait 0.55");
		Assert.Equal(Color.white.ToString(), label.color.ToString());
		_F_Animate.fadeTo(label.gameObject, calls.gameObject, "done", Color.white, new Color(1, 1, 1, 0), 0.2f);
		Scene.device("wait 0.25");
		Assert.Equal(new Color(1, 1, 1, 0).ToString(), label.color.ToString());

		Calls come = Calls.make("come");
		// replaceScene sends onExit to the old object and onEnter to the new one within 0.55
		// seconds.
		_F_Animate.replaceScene(calls.gameObject, come.gameObject);
		Scene.device("wait 0.55");
		Assert.Equal("onExit", calls.mCalls[calls.mCalls.Count - 1]);
		Assert.Equal(new[] { "onEnter" }, come.mCalls);
	}
}

/// <summary>
/// Serves both the grid factory and the scroll view factory: each call adds three children named
/// item0 to item2, which the layout checks find by name.
/// </summary>
class Items : _F_GridEvent, _F_ScrollViewEvent
{
	public void addItems(GameObject grid)
	{
		for (int i = 0; i < 3; i++) NGUITools.AddChild(grid).name = "item" + i;
	}
}
