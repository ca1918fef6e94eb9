/*
 * Two builders for a single-line NGUI text input: a left-pivoted sliced background, a label, a
 * collider and a UIInput bound to that label. The first overload pads by 3: with font size 20 the
 * background is 26 high, the label sits at x = 3 and its line width is RoundToInt(400 - 6) = 394.
 * The second pads by -12, so the same font gives a 20 - 24 = -4 height and the label moves to x =
 * -12, z = -1. Its width argument sets only the label's line width; the background stays 400 wide.
 * It also adds UIInput before the collider.
 */
using UnityEngine;

public class _F_Input  {

	///<summary>
	///输入框
	///</summary>
	public static GameObject input( GameObject parent, string inputName, UIAtlas atlas, string name, string text )
	{
		GameObject fontObj = ResourceCache.getInstance().load("Font/SIMHEI", typeof(GameObject)) as GameObject;
		UIFont _font = fontObj.GetComponent<UIFont>();
		
		int depth = NGUITools.CalculateNextDepth(parent);
		
		GameObject inputObject = NGUITools.AddChild (parent);
		inputObject.name = inputName;
		
		float inputPadding = 3.0f;
		
		UISlicedSprite inputSprite = NGUITools.AddWidget<UISlicedSprite>(inputObject);
		inputSprite.name = "Background";
		inputSprite.depth = depth;
		inputSprite.atlas = atlas;
		inputSprite.spriteName = name;
		inputSprite.pivot = UIWidget.Pivot.Left;
		inputSprite.transform.localScale = new Vector3( 400, _font.size + inputPadding * 2f, 1f );
		inputSprite.MakePixelPerfect();
		
		UILabel inputLabel = NGUITools.AddWidget<UILabel>(inputObject);
		inputLabel.font = _font;
		inputLabel.pivot = UIWidget.Pivot.Left;
		inputLabel.transform.localPosition = new Vector3( inputPadding, 0, 0 );
		inputLabel.multiLine = false;
		// Color tags in typed text show as literal characters rather than being parsed.
		inputLabel.supportEncoding = false;
		// Leaves room for the padding on both sides of the 400-wide background.
		inputLabel.lineWidth = Mathf.RoundToInt( 400.0f - inputPadding * 2f );
		inputLabel.text = text;
		inputLabel.MakePixelPerfect();
		
		BoxCollider buttonCollider = NGUITools.AddWidgetCollider(inputObject);
		buttonCollider.center = Vector3.zero;
		
		UIInput input = inputObject.AddComponent<UIInput>(); 
		input.label = inputLabel;
		
		
		return inputObject;
	}
	
	public static GameObject input( GameObject parent, string inputName, UIAtlas atlas, string name, float width, string text )
	{
		GameObject fontObj = ResourceCache.getInstance().load("Font/SIMHEI", typeof(GameObject)) as GameObject;
		UIFont _font = fontObj.GetComponent<UIFont>();
		
		int depth = NGUITools.CalculateNextDepth(parent);
		
		GameObject inputObject = NGUITools.AddChild (parent);
		inputObject.name = inputName;
		
		float inputPadding = -12f;
		
		UISlicedSprite inputSprite = NGUITools.AddWidget<UISlicedSprite>(inputObject);
		inputSprite.name = "Background";
		inputSprite.depth = depth;
		inputSprite.atlas = atlas;
		inputSprite.spriteName = name;
		inputSprite.pivot = UIWidget.Pivot.Left;
		inputSprite.transform.localScale = new Vector3( 400, _font.size + inputPadding * 2f, 1f );
		inputSprite.MakePixelPerfect();
		
		UILabel inputLabel = NGUITools.AddWidget<UILabel>(inputObject);
		inputLabel.font = _font;
		inputLabel.pivot = UIWidget.Pivot.Left;
		inputLabel.transform.localPosition = new Vector3( inputPadding, 0, -1 );
		inputLabel.multiLine = false;
		inputLabel.supportEncoding = false;
		inputLabel.lineWidth = Mathf.RoundToInt( width );
		inputLabel.text = text;
		inputLabel.MakePixelPerfect();
		
		UIInput input = inputObject.AddComponent<UIInput>(); 
		input.label = inputLabel;
		
		BoxCollider buttonCollider = NGUITools.AddWidgetCollider(inputObject);
		buttonCollider.center = Vector3.zero;
		
		return inputObject;
	}
	
}
