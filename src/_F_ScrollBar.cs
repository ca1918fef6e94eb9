/*
 * Builds a UIScrollBar child with its own unclipped UIPanel and two sliced sprites, each 22 by
 * 400: a background and a foreground one depth above it. Both sprites get colliders, and both are
 * assigned to the scroll bar's widget slots.
 */
using UnityEngine;

public class _F_ScrollBar {
	
	public static UIScrollBar scrollBarWithObject( GameObject parent, UIScrollBar.Direction direction, UIAtlas atlasBg, string bgName, UIAtlas atlasFor, string forName )
	{
		int depth = NGUITools.CalculateNextDepth( parent );
		
		UIScrollBar scrollBar = _F_Widget.addChild<UIScrollBar>( parent );
		scrollBar.gameObject.name = "ScrollBar";
		scrollBar.direction= direction;
		
		GameObject barObj = scrollBar.gameObject;
		UIPanel panel = barObj.AddComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.None;

		/** 背景条	*/
		UISprite bgSprite = _F_Widget.addChild<UISprite>( barObj );
		bgSprite.name = "Background";
		bgSprite.type = UISprite.Type.Sliced;
		bgSprite.depth = depth;
		bgSprite.atlas = atlasBg;
		bgSprite.spriteName = bgName;
		bgSprite.MakePixelPerfect();
		
		// Fixed size, replacing the pixel-perfect size set just above.
		bgSprite.SetDimensions( 22, 400 );
		
		// The background collider is offset 1 unit along z from the foreground's, so the two never
		// coincide where they overlap.
		NGUITools.AddWidgetCollider( bgSprite.gameObject ).center = new Vector3(0, 0, 1);
		
		/** 前景条 */
		UISprite foreSprite = _F_Widget.addChild<UISprite>( barObj );
		foreSprite.name = "Foreground";
		foreSprite.type = UISprite.Type.Sliced;
		foreSprite.depth = depth + 1;
		foreSprite.atlas = atlasFor;
		foreSprite.spriteName = forName;
		foreSprite.MakePixelPerfect();
		
		foreSprite.SetDimensions( 22, 400 );
		
		NGUITools.AddWidgetCollider( foreSprite.gameObject ).center = Vector3.zero;
		
		scrollBar.backgroundWidget = bgSprite;
		scrollBar.foregroundWidget = foreSprite;
		
		return scrollBar;
	}
}
