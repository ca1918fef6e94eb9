/*
 * Wraps one texture in a new single-sprite atlas with an unlit transparent material, assigns it to
 * the given sprite and returns it.
 */
using UnityEngine;

public class LoadBrandImg{

	public static UIAtlas ImageLoad(UISprite iconSprite, Texture2D tex) {
		UIAtlas atlas = null;
		Material mat;
		Shader shader = Shader.Find("Unlit/Transparent Colored");
		mat = new Material(shader);
		GameObject go = new GameObject(tex.name);
		atlas = go.AddComponent<UIAtlas>();
		atlas.spriteMaterial = mat;
		atlas.spriteMaterial.mainTexture = tex;
		UISpriteData data = new UISpriteData();
		data.name = tex.name;
		data.x = 0;
		data.y = 0;
		data.width = tex.width;
		data.height = tex.height;
		// The one sprite covers the whole texture and shares its name with the spriteName set
		// below.
		atlas.spriteList.Clear();
		atlas.spriteList.Add(data);
		if(atlas != null) {
			iconSprite.atlas = atlas;
		}
		iconSprite.spriteName = tex.name;
		return atlas;
	}
	
}
