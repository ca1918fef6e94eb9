/*
 * Static helpers that attach NGUI tween components to a GameObject and bind a finish callback by
 * method name. transForm does the shared setup and each public method fills in start value, end
 * value and duration. Every call adds a new component, so calling twice on one object leaves two
 * tweens on it.
 */
using UnityEngine;

public class _F_Animate {

	///<summary>
	/// 继承动态系统，绑定 函数
	///</summary>
	public static T transForm<T> ( GameObject target, GameObject eventRecive, string function ) where T : UITweener
	{
		// The callback named by function is invoked on eventRecive when the tween finishes.
		T _animate = target.AddComponent<T>();
		
		_animate.eventReceiver = eventRecive;
		_animate.callWhenFinished = function;
		_animate.method = UITweener.Method.EaseInOut;
		
		return _animate;
	}
	
	
	///<summary>
	/// 位置动画
	///</summary>
	public static TweenPosition moveTo ( GameObject target, GameObject eventRecive, string function, Vector3 from, Vector3 to, float duration )
	{
		TweenPosition _animate = transForm<TweenPosition>( target, eventRecive, function );
		
		_animate.from = from;
		_animate.to = to;
		
		_animate.duration = duration;
		
		return _animate;
	}

	
	
	///<summary>
	/// 淡入
	///</summary>
	public static TweenColor fadeIn( GameObject parent, GameObject eventRecive, string function, float duration )
	{
		TweenColor _animate = transForm<TweenColor>( parent, eventRecive, function );
		
		// Tints from black to white, so the object fades in from dark.
		_animate.from = Color.black;
		_animate.to = Color.white;
		
		_animate.duration = duration;
		
		return _animate;		
	}
	
	///<summary>
	/// 淡出
	///</summary>	
	public static TweenColor fadeOut( GameObject parent, GameObject eventRecive, string function, float duration  )
	{
		TweenColor _animate = transForm<TweenColor>( parent, eventRecive, function );
		
		_animate.from = Color.white;
		_animate.to = Color.black;
		
		_animate.duration = duration;
		
		return _animate;
	}
	
	///<summary>
	/// 淡入淡出
	///</summary>	
	public static TweenColor fadeTo( GameObject parent, GameObject eventRecive, string function, Color from, Color to, float duration  )
	{
		TweenColor _animate = transForm<TweenColor>( parent, eventRecive, function );
		
		_animate.from = from;
		_animate.to = to;
		
		_animate.duration = duration;
		
		return _animate;
	}
	
	
	///<summary>
	/// 缩放
	///</summary>	
	public static TweenScale scaleTo( GameObject parent, GameObject eventRecive, string function, Vector3 from, Vector3 to, float duration )
	{
		TweenScale _animate = transForm<TweenScale>( parent, eventRecive, function );
		
		_animate.from = from;
		_animate.to = to;
		
		_animate.duration = duration;
		
		return _animate;
	}

	public static void replaceScene( GameObject go, GameObject come ) 
	{
		// Both fades start together and last 0.5 s; each object gets its own callback, onExit on
		// the outgoing one and onEnter on the incoming one.
		fadeOut( go, go, "onExit", 0.5f );
		fadeIn( come, come, "onEnter", 0.5f );
	}
	
}
