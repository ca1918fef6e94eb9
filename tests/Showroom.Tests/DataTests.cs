/*
 * Tests build tables with NGUIJson.jsonDecode or read them from FAPData, then check which keys
 * each FAPDataNode constructor requires. The scene tests start through Scene and inspect the
 * singletons before and after their release.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

/// <summary>
/// FAPData and the structs FAPDataNode builds from the decoded tables; the music manager; the
/// orientation toggle and the releases.
/// </summary>
public class DataTests
{
	/// <summary>
	/// The decoded result is cast with as, so JSON that does not decode to a Hashtable gives null.
	/// </summary>
	static Hashtable table(string json) { return NGUIJson.jsonDecode(json) as Hashtable; }

	[Fact]
	public void TheCompanyDataIsReadOnceAndAgainAfterRelease()
	{
		Scene.start();
		FAPData data = FAPData.getInstance();
		Assert.Same(data, FAPData.getInstance());
		FAPDataNode.SModelDetailNode company = new FAPDataNode.SModelDetailNode(data.mModelInfoTable["company1"] as Hashtable);
		Assert.Equal(4, company.product.Count);
		FAPDataNode.ProductInfo sofa = new FAPDataNode.ProductInfo(company.product[0] as Hashtable);
		Assert.Equal(new object[] { "feature", "color", "animation" }, sofa.buttons.ToArray());
		data.release();
		// release drops the cached instance, so the next getInstance builds a new one that reads
		// the company data again.
		Assert.NotSame(data, FAPData.getInstance());
		Assert.NotNull(FAPData.getInstance().mModelInfoTable["company1"]);
	}

	[Fact]
	public void RequiredKeysThrowWhenMissingAndOptionalOnesAreNull()
	{
		// With only company and logo the constructor throws. With all the keys present, a product
		// that is not a list (here 5) leaves product null rather than throwing.
		Assert.Throws<NullReferenceException>(() => new FAPDataNode.SModelDetailNode(table("{\"company\":\"c\",\"logo\":\"l\"}")));
		FAPDataNode.SModelDetailNode company = new FAPDataNode.SModelDetailNode(table("{\"company\":\"c\",\"logo\":\"l\",\"tel\":\"1\",\"web\":\"w\",\"email\":\"e\",\"mail\":\"m\",\"text\":\"t\",\"product\":5}"));
		Assert.Null(company.product);

		// buttonsp is required beside name and respath; feature, color and buttons may be absent.
		Assert.Throws<NullReferenceException>(() => new FAPDataNode.ProductInfo(table("{\"name\":\"n\",\"respath\":\"r\"}")));
		FAPDataNode.ProductInfo product = new FAPDataNode.ProductInfo(table("{\"name\":\"n\",\"respath\":\"r\",\"buttonsp\":\"b\"}"));
		Assert.Null(product.feature);
		Assert.Null(product.color);
		Assert.Null(product.buttons);

		// info is required, while position may be absent.
		Assert.Throws<NullReferenceException>(() => new FAPDataNode.ProductFeature(table("{\"title\":\"t\"}")));
		Assert.Null(new FAPDataNode.ProductFeature(table("{\"title\":\"t\",\"info\":\"i\"}")).position);
		Assert.Equal("s", new FAPDataNode.SMessgae(table("{\"app_id\":\"a\",\"sender_phone_email\":\"p\",\"summary\":\"s\"}")).summary);
	}

	[Fact]
	public void TheMusicManagerPlaysClipsByTagAndIndexAndStops()
	{
		Scene.start();
		FTMusicManger music = FTMusicManger.getInstance();
		AudioSource source = music.GetComponent<AudioSource>();
		Assert.Equal("loginMusic0", music.PlayLoginMusic(0).name);
		Assert.Equal("sceneMusic0", music.PlaySceneMusic(0).name);
		// Asking for the same scene clip again returns the clip the source already holds.
		Assert.Same(source.clip, music.PlaySceneMusic(0));
		Assert.True(source.isPlaying && source.loop);
		// There is no scene clip at index 1, so the call gives null.
		Assert.Null(music.PlaySceneMusic(1));
		music.ControlMusic(false);
		Assert.False(source.isPlaying);
		music.ControlMusic(true);
		// Turning music back on plays bgMusic0, not the scene clip played before.
		Assert.Equal("bgMusic0", source.clip.name);
		Assert.True(source.isPlaying);
	}

	[Fact]
	public void OrientationTogglesAndReleasesLetGo()
	{
		Scene.openProduct(0);
		MainUI main = MainUI.getInstance();
		main.changeOrientation();
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		main.changeOrientation();
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);

		Scene.device("tap MessageBtn", "wait 0.1");
		ProductUI product = main.mProductUI;
		// MainUI.release clears its own fields and those of the ProductUI it held.
		main.release();
		Assert.Null(MainUI.getInstance());
		Assert.Null(main.mProductUI);
		Assert.Null(product.mBackBtn);
		Controller controller = Controller.getInstance();
		controller.release();
		Assert.Null(Controller.getInstance());
		Assert.Null(controller.mTargetModel);
		// The wait lets the ContactUI, which was opened before the release, be destroyed.
		Scene.device("wait 0.1");
		Assert.Null(Scene.find("ContactUI"));
		// The reference is still held, so == is used: the test expects the Object equality
		// operator to report the destroyed controller as null.
		Assert.True(controller == null);
	}
}
