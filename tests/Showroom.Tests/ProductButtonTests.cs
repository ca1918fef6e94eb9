/*
 * Tests ProductUI.addBtns, which lays out one button per entry in the product's data with sprites
 * numbered in order, and the colour button, which swaps the sofa's texture. The test steps through
 * three products with RightBtn, calling addBtns again each time, and sees three, two and then one
 * button.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// ProductUI.addBtns: the product's buttons laid out from its data, and the colour button.
/// </summary>
public class ProductButtonTests
{
	/// <summary>
	/// The local x of a named object; button layout is checked only along x.
	/// </summary>
	static float x(string name) { return Scene.find(name).transform.localPosition.x; }

	static string sprite(string name) { return Scene.find(name).GetComponentInChildren<UISprite>().spriteName; }

	[Fact]
	public void ButtonsAreLaidOutFromTheDataAndTheColourButtonCyclesTextures()
	{
		Scene.openProduct(0);
		ProductUI product = MainUI.getInstance().mProductUI;
		product.addBtns();
		Scene.device("wait 0.1");
		// The buttons are spaced 120 apart and centred on zero. With three buttons that gives
		// -120, 0 and 120; with two, (0 - 0.5) * 120 = -60 and 60.
		Assert.Equal(new[] { -120f, 0f, 120f }, new[] { x("0_btn"), x("1_btn"), x("2_btn") });
		Assert.Equal(new[] { "btn_01", "btn_02", "btn_03" }, new[] { sprite("0_btn"), sprite("1_btn"), sprite("2_btn") });

		Renderer renderer = Scene.model().transform.FindChild("sofa").renderer;
		// Each tap swaps the sofa's texture, starting at red and then alternating between red and
		// grey.
		Scene.device("tap 1_btn");
		Assert.Equal("red", renderer.material.mainTexture.name);
		Scene.device("tap 1_btn");
		Assert.Equal("grey", renderer.material.mainTexture.name);
		Scene.device("tap 1_btn");
		Assert.Equal("red", renderer.material.mainTexture.name);

		Scene.device("tap RightBtn");
		product.addBtns();
		Scene.device("wait 0.1");
		// The third button from the previous product must be gone, not left behind.
		Assert.Equal(new[] { -60f, 60f }, new[] { x("0_btn"), x("1_btn") });
		Assert.Null(Scene.find("2_btn"));

		Scene.device("tap RightBtn");
		product.addBtns();
		Scene.device("wait 0.1");
		// A single button sits at the centre.
		Assert.Equal(0, x("0_btn"));
		Assert.Null(Scene.find("1_btn"));
	}
}
