/*
 * Tests ResourceCache. Synchronous loads are stored by path in mResourceDic and returned again on
 * the next call, while misses and wrong-type loads are not stored. Entries can be removed one at a
 * time or all at once, and release replaces the singleton. Downloads through loadWWW,
 * readToStringWWW and atlasWWW report to a LoadEvent, and LoadBrandImg wraps a texture in a
 * one-sprite atlas.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Records every loadSuccess call in order, so the tests can count the reports and compare the
/// objects.
/// </summary>
public class Loaded : LoadEvent
{
	public List<UnityEngine.Object> mObjects = new List<UnityEngine.Object>();
	public List<string> mNames = new List<string>();

	public void loadSuccess(UnityEngine.Object _obj, string _name)
	{
		mObjects.Add(_obj);
		mNames.Add(_name);
	}
}

/// <summary>
/// ResourceCache and LoadRes: loads through the cache, and downloads reported to a LoadEvent.
/// </summary>
public class ResourceTests
{
	/// <summary>
	/// Builds a file URL into the Resources folder next to the test binaries.
	/// </summary>
	static string resource(string path) { return "file://" + Path.Combine(AppContext.BaseDirectory, "Resources", path); }

	[Fact]
	public void LoadsAreCachedMissesAreNotAndEntriesCanBeRemoved()
	{
		Scene.start();
		// Releasing first gives the test an empty cache, whatever earlier tests loaded.
		ResourceCache.getInstance().release();
		ResourceCache cache = ResourceCache.getInstance();
		UnityEngine.Object black = cache.load("Image/black");
		// A second load of the same path returns the cached object itself.
		Assert.Same(black, cache.load("Image/black"));
		Assert.Null(cache.load("Image/none"));
		Assert.False(cache.mResourceDic.ContainsKey("Image/none"));
		// Asking for a GameObject at a texture's path returns null and stores nothing. Asking
		// again with the right type then succeeds.
		Assert.Null(cache.load("Materials/sofa/red", typeof(GameObject)));
		Assert.False(cache.mResourceDic.ContainsKey("Materials/sofa/red"));
		Assert.NotNull(cache.load("Materials/sofa/red", typeof(Texture2D)));
		Assert.Contains("company1", cache.readJson("Json/json_company"));
		Assert.Equal("ydbj", cache.atlas("Image/pic_login_ui").spriteList[0].name);

		cache.removeWithKeyResourceCache("Image/black");
		Assert.False(cache.mResourceDic.ContainsKey("Image/black"));
		Assert.NotEmpty(cache.mResourceDic);
		cache.removeAllResourceCache();
		Assert.Empty(cache.mResourceDic);
		cache.release();
		// After release, getInstance builds a new cache.
		Assert.NotSame(cache, ResourceCache.getInstance());
	}

	[Fact]
	public void DownloadsAreReportedAsTexturesOrBundlesAndCachedNamesAtOnce()
	{
		Scene.start();
		ResourceCache cache = ResourceCache.getInstance();
		Loaded loaded = new Loaded();
		// The trailing slash is needed because the names passed below are appended to this path.
		Constant.mSourceFilePath = resource("") + "/";
		cache.loadWWW("Image/black.png", loaded);
		// The download runs asynchronously, so nothing is reported until frames run.
		Assert.Empty(loaded.mNames);
		Scene.until(() => loaded.mNames.Count > 0);
		Assert.Equal(1, ((Texture2D)loaded.mObjects[0]).height);
		// The name is already cached, so it is reported at once, without any frames, with the very
		// same texture object.
		cache.readToStringWWW("Image/black.png", loaded);
		Assert.Equal(new[] { "Image/black.png", "Image/black.png" }, loaded.mNames);
		Assert.Same(loaded.mObjects[0], loaded.mObjects[1]);

		cache.atlasWWW("Json/json_company.json", loaded);
		Scene.until(() => loaded.mNames.Count > 2);
		Assert.Contains("company1", ((TextAsset)loaded.mObjects[2]).text);
		// The downloaded text is also stored in the cache under its name.
		Assert.True(cache.mResourceDic.ContainsKey("Json/json_company.json"));

		Constant.mSourceFilePath = "file:///nothing/";
		cache.loadWWW("missing.png", loaded);
		Scene.until(() => Debug.errors.Count > 0);
		Assert.StartsWith("下载链接错误", Debug.errors[0]);
		// A bad location logs an error and reports nothing, so the count stays at three.
		Assert.Equal(3, loaded.mNames.Count);
	}

	[Fact]
	public void BrandImageBecomesAOneSpriteAtlas()
	{
		Scene.start();
		UISprite sprite = NGUITools.AddWidget<UISprite>(MainUI.getInstance().gameObject);
		Texture2D texture = new Texture2D(64, 32) { name = "brand" };
		// The sprite is given a new atlas whose material holds the texture and whose only sprite
		// takes the texture's name.
		UIAtlas atlas = LoadBrandImg.ImageLoad(sprite, texture);
		Assert.Same(atlas, sprite.atlas);
		Assert.Equal("brand", sprite.spriteName);
		Assert.Same(texture, atlas.spriteMaterial.mainTexture);
		sprite.MakePixelPerfect();
		// The sprite's pixel-perfect size equals the texture's 64 by 32 pixels.
		Assert.Equal(new[] { 64, 32 }, new[] { sprite.width, sprite.height });
		Assert.Single(atlas.spriteList);
	}
}
