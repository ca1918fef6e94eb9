/*
 * Creates pixel-perfect labels; labWithTexture loads the SIMHEI font prefab, delegates to
 * labWithFont and sets the effect color to black.
 */
using UnityEngine;

public class _F_Label  {

	///<summary>
	/// 文字
	///</summary>
	public static UILabel labWithFont( GameObject _parent, UIFont _font, string _text, UIWidget.Pivot _pivot )
	{
		UILabel _lab = NGUITools.AddWidget<UILabel>( _parent );
		_lab.font = _font;
		_lab.text = _text;
		_lab.pivot = _pivot;
		_lab.MakePixelPerfect();
		
		return _lab;
	}
	
	///<summary>
	/// 文字填充
	///</summary>
	public static UILabel labWithTexture( GameObject _parent, string _text, UIWidget.Pivot _pivot )
	{
		// If the prefab fails to load, the GetComponent call throws.
		GameObject font = ResourceCache.getInstance().load("Font/SIMHEI", typeof(GameObject)) as GameObject;
		UIFont _font = font.GetComponent<UIFont>();
		
		UILabel _lab = labWithFont( _parent, _font, _text, _pivot );
		_lab.effectColor = Color.black;
		
		return _lab;
	}
}
