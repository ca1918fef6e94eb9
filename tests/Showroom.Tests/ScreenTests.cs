/*
 * Drives the app's screens through the console device, from login through selection and the
 * product view to AR, share and the Android-only actions. Each case rebuilds the scene with
 * Scene.start or Scene.openProduct, then issues taps and waits and checks objects, labels, printed
 * output and Debug.errors. Waits of 2.1 seconds let a screen change finish before the next tap.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What the screens do, from the start through the console device.
/// </summary>
public class ScreenTests
{
	[Fact]
	public void StartLoadsTheCompanyMutesTheMusicAndShowsTheLoginScreen()
	{
		Scene.start();
		// The company name comes from the bundled company data loaded at start.
		Assert.Equal("Northwind Furniture", Controller.getInstance().mSModelDetailNode.company);
		AudioSource music = Controller.getInstance().GetComponent<AudioSource>();
		Assert.Equal("bgMusic0", music.clip.name);
		Assert.True(music.isPlaying);
		// The background music starts playing but at volume zero.
		Assert.Equal(0, music.volume);
		Assert.Equal("ydbj", Scene.find("LoginUI/BgSp").GetComponent<UISprite>().spriteName);
		Assert.NotNull(Scene.find("LoginUI/ShareBtn"));
		// The exit button is created only when the platform is Android, which the "--android"
		// argument below selects.
		Assert.Null(Scene.find("LoginUI/ExitBtn"));
		// The prompt label fades: its alpha is in the middle of its range after 0.75 seconds and
		// almost zero after 1.5 seconds.
		Scene.device("wait 0.75");
		Assert.InRange(Scene.find("ClickBtn").GetComponentInChildren<UILabel>().color.a, 0.2f, 0.8f);
		Scene.device("wait 0.75");
		Assert.True(Scene.find("ClickBtn").GetComponentInChildren<UILabel>().color.a < 0.05f);

		Scene.start("--android");
		Assert.NotNull(Scene.find("LoginUI/ExitBtn"));

		// As Program.Main joins it: the first line of a piped script reaches the login screen.
		Player.reset();
		// This builds the scene without running a frame first, so the script's first tap arrives
		// straight after the build.
		Program.buildScene(new string[0]);
		// Output free of "nothing named" shows that the tap found ClickBtn. After 1.1 seconds the
		// selection screen's back button already exists.
		string output = Scene.printed(() => Player.run(new StringReader("tap ClickBtn\nwait 1.1\n")));
		Assert.DoesNotContain("nothing named", output);
		Assert.NotNull(Scene.find("SelectUI/BackBtn"));
	}

	[Fact]
	public void ThePromptFadesToTheSelectionAndTapsDuringTheFadeDoNothing()
	{
		Scene.start();
		Scene.device("tap ClickBtn");
		// A tap during the fade does nothing, so the share menu must not open.
		Assert.DoesNotContain("share: menu", Scene.printed("tap ShareBtn"));
		Scene.device("wait 2.1");
		Assert.Null(Scene.find("LoginUI"));
		Assert.NotNull(Scene.find("SelectUI/BackBtn"));
		// Labels carry a colour prefix in brackets before the product name.
		Assert.Equal("[393939]Recliner Sofa", Scene.label("SelectUI/0_box"));
		Assert.Equal("[393939]Dining Table (AR)", Scene.label("SelectUI/3_box"));
		// Each product on the selection screen gets a preview object named by its index, holding
		// the model's parts.
		Assert.NotNull(Scene.find("0_obj").transform.FindChild("sofa"));
		Assert.NotNull(Scene.find("3_obj"));
		// The UI camera clears to the skybox on the selection screen and only the depth on the
		// login screen.
		Assert.Equal(CameraClearFlags.Skybox, MainUI.getInstance().mUICamera.clearFlags);
	}

	[Fact]
	public void BackFromTheSelectionReturnsToTheLoginScreen()
	{
		Scene.start();
		Scene.device("tap ClickBtn", "wait 2.1", "tap BackBtn", "wait 2.1");
		Assert.Null(Scene.find("SelectUI"));
		Assert.Null(Scene.find("0_obj"));
		Assert.NotNull(Scene.find("LoginUI/ClickBtn"));
		Assert.Equal(CameraClearFlags.Depth, MainUI.getInstance().mUICamera.clearFlags);
	}

	[Fact]
	public void AProductOpensInThe3DSceneWithTheCameraOnIt()
	{
		Scene.openProduct(0);
		GameObject scene = Scene.find("3DScene");
		Assert.True(scene.activeSelf);
		Assert.NotNull(scene.transform.FindChild("sofa(Clone)"));
		// The orbit script on the main camera targets the opened model.
		Assert.Same(Scene.model().transform, Camera.main.GetComponent<TouchFollowRotation>().target);
		Assert.Null(Scene.find("SelectUI"));
		foreach (string button in new[] { "BackBtn", "FeatureBtn", "AniBtn", "MusicBtn", "FenxiangBtn", "MessageBtn", "RightBtn" })
			Assert.NotNull(Scene.find("ProductUI/" + button));
	}

	[Fact]
	public void FeaturesTurnTheProductDrawTheCalloutAndCycle()
	{
		Scene.openProduct(0);
		Vector3 cameraBefore = Camera.main.transform.position;
		// The first feature turns the product and moves the camera. The orbit script is switched
		// off so that touches do not fight that move.
		Scene.device("tap FeatureBtn", "wait 2");
		GameObject detail = Scene.find("productDetail");
		Assert.Equal("Solid beech frame", Scene.label("productDetail"));
		Assert.Equal("a0", Scene.find("featuresp").GetComponent<UISprite>().spriteName);
		LineRenderer line = Camera.main.GetComponent<LineRenderer>();
		// The callout is drawn as a line with three points.
		Assert.Equal(3, line.points().Count);
		Assert.True(detail.transform.localScale.x > 0.9f);
		Assert.NotEqual(cameraBefore, Camera.main.transform.position);
		Assert.False(Camera.main.GetComponent<TouchFollowRotation>().enabled);

		// The first segment grows from the feature towards the elbow.
		Scene.device("tap FeatureBtn");
		// Each frame while the line is redrawn, the moving second point is recorded, until all
		// three points are back.
		List<Vector3> growing = new List<Vector3>();
		Scene.until(() => { if (line.points()[0] != Vector3.zero) growing.Add(line.points()[1]); return line.points().Count == 3; });
		Vector3 start = line.points()[0], elbow = line.points()[1];
		foreach (Vector3 p in growing)
			Assert.Equal(Vector3.Distance(start, elbow), Vector3.Distance(start, p) + Vector3.Distance(p, elbow), 3);
		// The third feature shows sprite "a2". The fourth tap wraps back to the first feature's
		// text.
		Scene.device("tap FeatureBtn");
		Assert.Equal("a2", Scene.find("featuresp").GetComponent<UISprite>().spriteName);
		Scene.device("tap FeatureBtn");
		Assert.Equal("Solid beech frame", Scene.label("productDetail"));

		// Tapping the callout shrinks it to zero and gives touch control back to the orbit script.
		Scene.device("tap productDetail", "wait 0.2");
		Assert.Equal(Vector3.zero, detail.transform.localScale);
		Assert.True(Camera.main.GetComponent<TouchFollowRotation>().enabled);

		Camera.main.GetComponent<ProductFeature>().destroyFeature();
		Scene.device("wait 0.6");
		float yaw = Scene.model().transform.localRotation.eulerAngles.y;
		// A yaw near zero can read as just under 360, because Euler angles wrap around, so both
		// ends are accepted.
		Assert.True(yaw < 0.5f || yaw > 359.4f, "yaw " + yaw);

		Scene.device("tap RightBtn");
		// A product with an empty feature list must take a feature tap without logging an error.
		MainUI.getInstance().mProductUI.mProductInfo.feature = new System.Collections.ArrayList();
		Scene.device("tap FeatureBtn");
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheAnimationPlaysForwardThenBackAndIgnoresTapsWhilePlaying()
	{
		Scene.openProduct(0);
		Animation animation = Scene.model().animation;
		// The second tap arrives while the animation is playing and is ignored, so the speed stays
		// at 1.
		Scene.device("tap AniBtn", "tap AniBtn");
		Assert.True(animation.isPlaying);
		Assert.Equal(1, animation["Take 001"].speed);
		Scene.device("wait 2.1");
		Assert.False(animation.isPlaying);
		Scene.device("tap AniBtn");
		Assert.Equal(-1, animation["Take 001"].speed);
		// Once the animation has ended, a tap plays it backwards (speed -1) starting from near the
		// end.
		Assert.True(animation["Take 001"].time > 1.9f);

		Scene.device("tap RightBtn", "tap AniBtn");
		// The next product has no animation, and tapping AniBtn must not log an error.
		Assert.Null(Scene.model().animation);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void TheMusicButtonTurnsTheMusicOnAndOff()
	{
		Scene.openProduct(0);
		Scene.device("tap MusicBtn");
		Assert.Equal(1, FTMusicManger.getInstance().volume);
		Scene.device("tap MusicBtn");
		Assert.Equal(0, FTMusicManger.getInstance().volume);
	}

	[Fact]
	public void ShareTakesAScreenshotAndOpensTheMenuFromLoginAndProduct()
	{
		Scene.start();
		string image = System.IO.Path.Combine(Application.persistentDataPath, "screen.png");
		// Deleting the old screenshot first means its existence afterwards proves a new one was
		// taken.
		System.IO.File.Delete(image);
		string login = Scene.printed("tap ShareBtn");
		Assert.True(System.IO.File.Exists(image));
		// The share data is printed as JSON with title, content, screenshot path and URL.
		foreach (string part in new[] { "\"title\":\"快来看看这间网上的数字展览馆\"", "\"content\":\"小伙伴们快来看看这！！\"", "\"image\":\"" + image + "\"", "\"url\":\"http://www.showroom.example\"" })
			Assert.Contains(part, login);

		Scene.openProduct(1);
		Assert.Contains("share: menu", Scene.printed("tap FenxiangBtn"));
	}

	[Fact]
	public void CallAndWebsiteReachTheActivityOnlyOnAndroid()
	{
		Scene.openProduct(0);
		// On Windows these taps print nothing that involves Android.
		Assert.DoesNotContain("android", Scene.printed("tap MessageBtn", "tap TelBtn", "tap WebBtn"));

		Scene.openProduct(0, "--android");
		string printed = Scene.printed("tap MessageBtn", "tap TelBtn", "tap WebBtn");
		// On Android the phone number and the website are passed to the current activity's calls.
		Assert.Contains("currentActivity.sendCall(4008001234)", printed);
		Assert.Contains("currentActivity.openURL(http://www.showroom.example)", printed);
	}

	[Fact]
	public void BackFromTheProductRemovesTheModelAndShowsTheSelection()
	{
		Scene.openProduct(0);
		GameObject model = Scene.model();
		Scene.device("tap ProductUI/BackBtn", "wait 2.1");
		// Unity compares a destroyed object as equal to null even though the reference itself is
		// not null, so == is used here rather than Assert.Null.
		Assert.True(model == null);
		Assert.False(Scene.find("3DScene") != null);
		Assert.Null(Scene.find("ProductUI"));
		Assert.NotNull(Scene.find("SelectUI/0_box"));
	}

	[Fact]
	public void TheARProductTurnsTheARViewOnAndBackOff()
	{
		Scene.openProduct(3);
		Assert.True(Controller.getInstance().mAR.activeSelf);
		// The AR view switches the camera to continuous autofocus, and no 3D model is created.
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.mFocusMode);
		Assert.NotNull(Scene.find("ARUI/BackBtn"));
		Assert.Null(Scene.model());

		Scene.device("tap ARUI/BackBtn", "wait 2.1");
		Assert.False(Controller.getInstance().mAR.activeSelf);
		Assert.Null(Scene.find("ARUI"));
		Assert.NotNull(Scene.find("SelectUI/3_box"));
	}

	[Fact]
	public void TheArrowsChangeTheProductAndHideAtTheEnds()
	{
		Scene.openProduct(0);
		// The left arrow is hidden on the first product, and the right arrow is hidden on the
		// last.
		Assert.Null(Scene.find("LeftBtn"));
		Scene.device("tap RightBtn");
		Assert.Equal("chair(Clone)", Scene.model().name);
		Assert.Equal("Office Chair", MainUI.getInstance().mProductUI.mProductInfo.name);
		Assert.NotNull(Scene.find("LeftBtn"));
		Scene.device("tap RightBtn", "tap RightBtn");
		Assert.Equal("table(Clone)", Scene.model().name);
		Assert.Null(Scene.find("RightBtn"));
		Scene.device("tap LeftBtn");
		Assert.Equal("Floor Lamp", MainUI.getInstance().mProductUI.mProductInfo.name);
		// Only one model is left in the 3D scene, so each change removes the previous model.
		Assert.Single(Scene.find("3DScene").transform.Cast<Transform>());

		Scene.openProduct(0);
		// With the product list cut to two entries, using one arrow must bring the other back.
		Controller.getInstance().mSModelDetailNode.product = Controller.getInstance().mSModelDetailNode.product.GetRange(0, 2);
		Scene.device("tap RightBtn");
		Assert.NotNull(Scene.find("LeftBtn"));
		Scene.device("tap LeftBtn");
		Assert.NotNull(Scene.find("RightBtn"));
	}

	[Fact]
	public void QuitOnlyOnAndroid()
	{
		Scene.start("--android");
		// Tapping the exit button prints that the application quits.
		Assert.Contains("application: quit", Scene.printed("tap ExitBtn"));
	}
}
