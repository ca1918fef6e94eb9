/*
 * Factory methods that build NGUI buttons as new children of a parent: a visual widget (sliced
 * sprite, sprite or label), a box collider fitted to that widget, a button component for press
 * feedback and a UIButtonMessage that calls `function` on `target` with `parameter`. Depths come
 * from NGUITools.CalculateNextDepth on the parent, so each new button lands above the widgets
 * already there. The overloads differ in which widgets they add and how they set depths.
 */
using UnityEngine;
using System;

public class _F_Button {
	
	public static GameObject buttonWithTexture ( GameObject parent, string buttonName, UIAtlas atlas, string mButton, GameObject target, string function, System.Object parameter )
	{
		// Forwards to the full overload with isOffset set to true.
		return buttonWithTexture(parent, buttonName, atlas, mButton, target, function, parameter, true);
	}
	
	
	public static GameObject imageButton( GameObject _parent, string _buttonName,UIAtlas _atlas, string _buttonSprite, GameObject _target, string _function, System.Object _parameter )
	{
		int depth = NGUITools.CalculateNextDepth(_parent);				/** 深度 */
		GameObject buttonGO = NGUITools.AddChild(_parent);				/** 父节点 */
		buttonGO.name = _buttonName;
		
		UISprite sprite = NGUITools.AddWidget<UISprite>(buttonGO);		/** 精灵 */
		// Sprites follow a suffix rule: a base name "play" needs "play_n" and "play_p" in the
		// atlas, and "play_h" too on desktop platforms.
		sprite.name = _buttonSprite + "_n";
		sprite.depth = depth;
		sprite.atlas = _atlas;
		sprite.spriteName = _buttonSprite + "_n";
		sprite.MakePixelPerfect();
		
		// Added after the sprite so the collider fits the sprite's pixel-perfect size.
		NGUITools.AddWidgetCollider(buttonGO).center = Vector3.zero;			/** 碰撞盒 */
		
		UIImageButton btn = buttonGO.AddComponent<UIImageButton>();		/** 按钮绑定转换 */
		btn.target = sprite;
		
		// On Android and iOS the hover state reuses the normal sprite; other platforms use the
		// "_h" sprite.
		switch( Application.platform )
		{
			case RuntimePlatform.Android:		// 安卓
			case RuntimePlatform.IPhonePlayer:	// iOS
			btn.normalSprite = _buttonSprite + "_n";
			btn.hoverSprite = _buttonSprite + "_n";
			btn.pressedSprite = _buttonSprite + "_p";
			break;
			default:	// win32 osx
			btn.normalSprite = _buttonSprite + "_n";
			btn.hoverSprite = _buttonSprite + "_h";
			btn.pressedSprite = _buttonSprite + "_p";
			break;		
		}
				
		UIButtonMessage message = buttonGO.AddComponent<UIButtonMessage>();			/** 按钮函数绑定 */
		message.target = _target;
		message.functionName = _function;
		message.functionParameter = _parameter;
		
		return buttonGO;
	}
	
	/**
	 * 带纹理的按钮
	 */	
	public static GameObject buttonWithTexture( GameObject parent, string buttonName,UIAtlas atlas,string mButton, GameObject target, string function, System.Object parameter, bool isOffset )
	{
		int depth = NGUITools.CalculateNextDepth (parent );
		
		GameObject buttonGO = NGUITools.AddChild( parent );
		// Sets world x and y to 0 while keeping the parent's z.
		buttonGO.transform.position = new Vector3(0f, 0f, parent.transform.position.z );
		buttonGO.name = buttonName;
		
		UISlicedSprite buttonSprite = NGUITools.AddWidget<UISlicedSprite>( buttonGO );
		buttonSprite.name = "Background";
		// Placed one below the next free depth; callers such as LoginUI raise it afterwards.
		buttonSprite.depth = depth - 1;
		buttonSprite.atlas = atlas;
		buttonSprite.spriteName = mButton;
		buttonSprite.MakePixelPerfect();

		// The collider is added after MakePixelPerfect so it matches the sprite's final size.
		BoxCollider buttonCollider = NGUITools.AddWidgetCollider(buttonGO);
		buttonCollider.center = Vector3.zero;
				
		UIButton button = buttonGO.AddComponent<UIButton>();
		button.tweenTarget = buttonSprite.gameObject;
				
		UIButtonMessage message = buttonGO.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		message.functionParameter = parameter;
		
		return buttonGO;
	}
	
	/**
	 * 带纹理和文字的按钮 
	 */
	public static GameObject buttonWithLab( GameObject parent, string buttonName,UIAtlas atlas,string mButton, GameObject target, string function, System.Object parameter, string text )
   	{
	   	int depth = NGUITools.CalculateNextDepth (parent );
		
		GameObject buttonGO = NGUITools.AddChild( parent );
		buttonGO.transform.position = new Vector3(0f, 0f, parent.transform.position.z );
		buttonGO.name = buttonName;
		
		UISlicedSprite buttonSprite = NGUITools.AddWidget<UISlicedSprite>( buttonGO );
		buttonSprite.name = "Background";
		buttonSprite.depth = depth;
		buttonSprite.atlas = atlas;
		buttonSprite.spriteName = mButton;
		buttonSprite.MakePixelPerfect();
				
		BoxCollider buttonCollider = NGUITools.AddWidgetCollider(buttonGO);
		buttonCollider.center = Vector3.zero;
				
		UIButton button = buttonGO.AddComponent<UIButton>();
		button.tweenTarget = buttonSprite.gameObject;
		
		UILabel lab = NGUITools.AddWidget<UILabel>(buttonGO);
		// The font prefab is loaded on every call; if the load returns null, the GetComponent call
		// throws.
		GameObject fontObj = ResourceCache.getInstance().load("Font/SIMHEI", typeof(GameObject)) as GameObject;
		lab.font = fontObj.GetComponent<UIFont>();
		// The "[ffffff]" color tag makes the label white unless the text carries its own tag.
		lab.text = "[ffffff]" + text;
		// One above the background (depth), so the text draws over it.
		lab.depth = depth + 1;
		lab.fontSize = 20;
		lab.MakePixelPerfect();
						
		UIButtonMessage message = buttonGO.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		message.functionParameter = parameter;
		
		return buttonGO;
   	}

   	
   	/**
   	 * 带文字的按钮 
   	 */
   	public static GameObject buttonWithLab( GameObject parent, string buttonName, string name, string function, GameObject target, System.Object parameter )
	{
		int depth = NGUITools.CalculateNextDepth (parent );
		
		GameObject buttonGO = NGUITools.AddChild( parent );
		buttonGO.transform.position = new Vector3(0f, 0f, parent.transform.position.z );
		buttonGO.name = buttonName;
		
		// The label is the only widget, so the collider fits the text and UIButton gets no tween
		// target.
		UILabel lab = NGUITools.AddWidget<UILabel>(buttonGO);
		GameObject fontObj = ResourceCache.getInstance().load("Font/SIMHEI", typeof(GameObject)) as GameObject;
		lab.font = fontObj.GetComponent<UIFont>();
		lab.text = name;
		lab.depth = depth;
		
		lab.MakePixelPerfect();
		
		BoxCollider buttonCollider = NGUITools.AddWidgetCollider(buttonGO);
		buttonCollider.center = Vector3.zero;
				
		UIButton button = buttonGO.AddComponent<UIButton>();
				
		UIButtonMessage message = buttonGO.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		message.functionParameter = parameter;
		
		return buttonGO;
	}

}
