/*
 * UITweener subclass that tints a full-screen texture with a color blended from `from` to `to`,
 * drawn inside an IMGUI window brought to the front each frame.
 */
using System.Linq;

using UnityEngine;


/// <summary>
/// 场景淡入淡出
/// </summary>
public class TweenerColorScene : UITweener
{
	public Color from;
	public Color to;
	
	private Color color;	//current color
	
	private Texture2D blackScreen;
	
	
	void Start()
	{
		blackScreen = ResourceCache.getInstance().load("Image/black", typeof(Texture2D)) as Texture2D;
	}
	
	
	/// <summary>
    /// Update the tweened color.
    /// </summary>
	
	override protected void OnUpdate (float factor, bool isFinished)
	{
        // Linear blend: factor 0.25 gives 75% of from plus 25% of to.
        color = ( from * ( 1f - factor ) ) + ( to * factor );
		
		// From 90% progress on, the collider on the UI camera's GameObject is removed.
		if( factor >= 0.9f && UICamera.mainCamera.gameObject.collider != null )
			Destroy( UICamera.mainCamera.gameObject.collider );
    }
    
    
    private void OnBlScr( int index )
    {
    	GUI.color = color;
    	GUI.DrawTexture( new Rect( 0, 0, Screen.width, Screen.height ), blackScreen );
    }
    
    private void OnGUI()
    {
    	GUI.Window( -1, new Rect( 0, 0, Screen.width, Screen.height ), OnBlScr, string.Empty, new GUIStyle() );
    	GUI.BringWindowToFront( -1 );
    }
}
