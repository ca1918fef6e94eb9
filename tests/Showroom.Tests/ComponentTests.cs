/*
 * Each test calls Scene.start for a fresh scene and builds bare GameObjects carrying the component
 * under test. It advances simulated time with Scene.device waits, then checks what the component
 * wrote to renderers, labels, transforms or the model's animation.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Components added to scene and model objects: lights, mesh merging, FPS, the feature point,
/// the adaptation and the model animation buttons.
/// </summary>
public class ComponentTests
{
	[Fact]
	public void CarLightsSetFlareBrightnessFromTheCamera()
	{
		Scene.start();
		GameObject front = new GameObject("front");
		CarLightForward forward = front.AddComponent<CarLightForward>();
		forward.lensflare = front.AddComponent<LensFlare>();
		GameObject rear = new GameObject("rear");
		CarLightBack back = rear.AddComponent<CarLightBack>();
		back.backlensflare = rear.AddComponent<LensFlare>();
		// With the camera 8 units in front, only the front flare lights (0.4); 8 units behind,
		// only the rear one does (0.22). Each short wait runs the scene so the lights can update.
		Camera.main.transform.position = new Vector3(0, 0, 8);
		Scene.device("wait 0.05");
		Assert.Equal(0.4f, forward.lensflare.brightness, 3);
		Assert.Equal(0, back.backlensflare.brightness);
		Camera.main.transform.position = new Vector3(0, 0, -8);
		Scene.device("wait 0.05");
		Assert.Equal(0, forward.lensflare.brightness);
		Assert.Equal(0.22f, back.backlensflare.brightness, 3);
	}

	[Fact]
	public void MeshesMergePerMaterialAndShowAnimationSwapsBack()
	{
		Scene.start();
		GameObject model = new GameObject("model");
		Renderer a = Scene.meshPart("a", model.transform, Vector3.zero).renderer;
		Renderer b = Scene.meshPart("b", model.transform, new Vector3(2, 0, 0)).renderer;
		// a and b share one material and merge into the child found as Diffuse. c gets its own oak
		// material and texture, so it merges into a separate child named oak and stays out of
		// Diffuse's bounds, whose max x is 3 rather than past 9.
		b.sharedMaterial = a.sharedMaterial;
		Renderer c = Scene.meshPart("c", model.transform, new Vector3(9, 0, 0)).renderer;
		c.sharedMaterial.name = "oak";
		c.sharedMaterial.mainTexture = ResourceCache.getInstance().load("Materials/table/oak") as Texture;
		CombineMeshs combine = model.AddComponent<CombineMeshs>();
		Scene.device("wait 0.05");
		Transform merged = model.transform.FindChild("Diffuse");
		Assert.Equal(new Vector3(3, 2, 1), merged.renderer.bounds.max);
		Assert.Null(merged.renderer.material.mainTexture);
		Assert.Equal("oak", model.transform.FindChild("oak").renderer.material.mainTexture.name);
		Assert.True(merged.renderer.enabled);
		Assert.False(a.enabled || b.enabled || c.enabled);
		// ShowAnimation(true) swaps back: the source parts show again and the merged mesh hides.
		combine.ShowAnimation(true);
		Assert.True(a.enabled && b.enabled);
		Assert.False(merged.renderer.enabled);
	}

	[Fact]
	public void FpsFeaturePointAndAdaptationFollowTimeAndScreen()
	{
		Scene.start();
		GameObject go = new GameObject("fps");
		ShowFPS fps = go.AddComponent<ShowFPS>();
		fps.mLab = _F_Label.labWithTexture(go, string.Empty, UIWidget.Pivot.Center);
		GameObject point = new GameObject("point");
		point.AddComponent<FeaturePointAnimate>();
		Scene.device("wait 1");
		// The label's text has a four-character prefix before the rate, which should read 60 to
		// two decimals after one simulated second.
		Assert.Equal(60, float.Parse(fps.mLab.text.Substring(4)), 2);
		Assert.InRange(point.transform.localRotation.eulerAngles.z, 259, 263);

		// Adaptation reads the screen width when it is added, with no frame run in between. 2272
		// is twice the 1136 restored just after, which gives an x scale of 2.
		Screen.width = 2272;
		GameObject wide = new GameObject("wide");
		wide.AddComponent<Adaptation>();
		Screen.width = 1136;
		Assert.Equal(new Vector3(2, 1, 1), wide.transform.localScale);
	}

	[Fact]
	public void ModelAnimationButtonsPlayEachStateAlternatingAndAutoplay()
	{
		Scene.start();
		GameObject model = (GameObject)Object.Instantiate(ResourceCache.getInstance().load("ModelPrefabs/sofa"));
		PlayModelAnimation player = new GameObject("panel").AddComponent<PlayModelAnimation>();
		player.initInfo(model);
		Assert.Equal(390, Scene.find("panel/btn_0").transform.localPosition.x);
		Scene.device("tap panel/btn_0");
		Assert.True(model.animation.isPlaying);
		// Tapping the same button after the 2.1-second wait plays the clip backwards, at speed -1.
		Scene.device("wait 2.1", "tap panel/btn_0");
		Assert.Equal(-1, model.animation["Take 001"].speed);

		// Constant.mIF_AUTOPLAY is static, so it is on only while the two panels are set up. The
		// sofa then plays without a tap; the chair is set up under the same flag but is not
		// checked.
		Constant.mIF_AUTOPLAY = true;
		GameObject other = (GameObject)Object.Instantiate(ResourceCache.getInstance().load("ModelPrefabs/sofa"));
		new GameObject("auto").AddComponent<PlayModelAnimation>().initInfo(other);
		GameObject still = (GameObject)Object.Instantiate(ResourceCache.getInstance().load("ModelPrefabs/chair"));
		new GameObject("still").AddComponent<PlayModelAnimation>().initInfo(still);
		Constant.mIF_AUTOPLAY = false;
		Assert.True(other.animation.isPlaying);
	}
}
