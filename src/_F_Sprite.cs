/*
 * Adds an atlas sprite to a parent and sizes it to its source pixels.
 */
using UnityEngine;

public class _F_Sprite  {
	
	///<summary>
	/// 生成Sprite
	///</summary>	
	public static UISprite spriteWithTexture( GameObject _parent, UIAtlas _atlas, string _name )
	{
		UISprite _sprite = NGUITools.AddSprite( _parent, _atlas, _name );		
		_sprite.MakePixelPerfect();				//宽高索引大小
		
		return _sprite;
	}
	
}
