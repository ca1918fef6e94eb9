/*
 * The tests start a scene, call SwitchSceenUI's static fades with a Calls target, and step time
 * with Scene.device. They check when the callback arrives, what GUI last drew and which
 * TweenerColorScene components exist.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// SwitchSceenUI's fades and the overlay that TweenerColorScene draws.
/// </summary>
public class FadeTests
{
	[Fact]
	public void FadeBlocksTapsCallsBackAtItsTurnAndReusesOneTween()
	{
		Scene.start();
		Calls calls = Calls.make("calls");
		// During a one-second fade, a collider 960 by 640 at z -900 on the UI camera swallows
		// taps. done arrives between 0.5 and 1.05 seconds, by which time the cover is gone, and
		// the tween stays enabled until between 1.05 and 2.05 seconds.
		SwitchSceenUI.fade(calls.gameObject, "done", 1f);
		BoxCollider cover = (BoxCollider)UICamera.mainCamera.gameObject.collider;
		Assert.Equal(new Vector3(0, 0, -900), cover.center);
		Assert.Equal(new Vector3(960, 640, 0), cover.size);
		Assert.Contains("tap swallowed", Scene.printed("tap ShareBtn"));
		Scene.device("wait 0.5");
		Assert.Empty(calls.mCalls);
		Assert.Same(Resources.Load("Image/black"), GUI.lastTexture);
		Assert.InRange(GUI.lastColor.a, 0.1f, 0.9f);
		Scene.device("wait 0.55");
		Assert.Equal(new[] { "done" }, calls.mCalls);
		Assert.Null(UICamera.mainCamera.gameObject.collider);
		TweenerColorScene tween = Controller.getInstance().GetComponent<TweenerColorScene>();
		Assert.True(tween.enabled);
		Scene.device("wait 1");
		Assert.False(tween.enabled);
		Assert.Single(calls.mCalls);

		// A second fade reuses the TweenerColorScene already on the Controller instead of adding
		// another.
		SwitchSceenUI.fade(calls.gameObject, "done", 0.5f);
		Scene.device("wait 0.6");
		Assert.Same(tween, Controller.getInstance().GetComponent<TweenerColorScene>());
		Assert.Single(Controller.getInstance().GetComponentsInChildren<TweenerColorScene>());
		Assert.Equal(2, calls.mCalls.Count);
	}

	[Fact]
	public void FadeOutAndFadeInAddATweenEachAndCallBackAtTheEnd()
	{
		Scene.start();
		Calls calls = Calls.make("calls");
		// fadeOut and fadeIn each add their own tween to the target: one starts at alpha 0, the
		// other ends at alpha 0 and eases in, and both call back by 0.55 seconds.
		SwitchSceenUI.fadeOut(calls.gameObject, calls.gameObject, "done", 0.5f);
		SwitchSceenUI.fadeIn(calls.gameObject, calls.gameObject, "done", 0.5f);
		TweenerColorScene[] tweens = calls.GetComponentsInChildren<TweenerColorScene>();
		Assert.Equal(2, tweens.Length);
		Assert.Equal(0, tweens[0].from.a);
		Assert.Equal(0, tweens[1].to.a);
		Assert.Equal(UITweener.Method.EaseIn, tweens[1].method);
		Scene.device("wait 0.55");
		Assert.Equal(new[] { "done", "done" }, calls.mCalls);
	}
}
