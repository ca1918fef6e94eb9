/*
 * Builds the login screen under this object: a background sprite, a full-screen "enter" text
 * button, a share button and, on Android only, a quit button. Every button routes its click to
 * btnFunction with its own integer (0 enter, 1 quit, 2 share). The enter label pulses without end:
 * fadeTo fades it out over 1.5 s and names fadeBack as the finish callback, which fades it back in
 * and names fadeTo again. mIsEnter blocks repeat taps on enter until enterSelectUI, the callback
 * of the screen fade, clears it.
 */
using UnityEngine;

public class LoginUI : MonoBehaviour {
	
	private UISprite mBgSp;
	private UILabel mClickLab;
	private GameObject mExitBtn;
	private GameObject mClickBtn;
	private GameObject mShareBtn;

	void Start()
	{
		init();
	}
	
	public void init()
	{
		//bg
		mBgSp = _F_Sprite.spriteWithTexture( gameObject, ResourceCache.getInstance().atlas("Image/pic_login_ui"), "ydbj" );
		mBgSp.name = "BgSp";
		mBgSp.transform.localPosition = Vector3.zero;
		
		// Text-only overload; the last argument 0 is what btnFunction receives.
		mClickBtn = _F_Button.buttonWithLab(gameObject, "ClickBtn", "[808a87]点击进入", "btnFunction", gameObject, 0 );
		UILabel _lab = mClickBtn.GetComponentInChildren<UILabel>();
		_lab.fontSize = 24;
		_lab.overflowMethod = UILabel.Overflow.ResizeFreely;
		
		// The collider's center offsets the button's -200 y position (-200 + 200 = 0), so the hit
		// area sits on this object's origin and is sized from Constant.mWIDTH and mHEIGHT.
		BoxCollider _col = mClickBtn.GetComponent<BoxCollider>();
		_col.center = new Vector3(0, 200, 0);
		_col.size = new Vector3( Constant.mWIDTH, Constant.mHEIGHT, 1);
		
		mClickBtn.transform.localPosition = new Vector3(0, -200, 0);
		
		if( Application.platform == RuntimePlatform.Android )
		{
			mExitBtn = _F_Button.buttonWithTexture( gameObject, "ExitBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "quit", gameObject, "btnFunction", 1 );
			mExitBtn.GetComponent<BoxCollider>().size = new Vector3( 150, 150, 0 );

			// buttonWithTexture puts the sprite one below the next free depth; incrementing lifts
			// it back, e.g. a next depth of 5 gives 4, then 5.
			mExitBtn.GetComponentInChildren<UISprite>().depth ++;
			mExitBtn.transform.localPosition = new Vector3( 520, -280f, 0 );
		}
		
		mShareBtn = _F_Button.buttonWithTexture( gameObject, "ShareBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "fx2", gameObject, "btnFunction", 2 );
		mShareBtn.GetComponent<BoxCollider>().size = new Vector3( 150, 150, 0 );
			
		mShareBtn.GetComponentInChildren<UISprite>().depth ++;
		mShareBtn.transform.localPosition = new Vector3( 520, 280f, 0 );		
		
		fadeTo();
	}
	
	public void fadeBack()
	{
		if( mClickBtn != null )
		{
			_F_Animate.fadeTo( mClickBtn, gameObject, "fadeTo", new Color(1, 1, 1, 0), Color.white, 1.5f);
		}
	}
	
	public void fadeTo()
	{
		if( mClickBtn != null )
		{
			_F_Animate.fadeTo( mClickBtn, gameObject, "fadeBack", Color.white, new Color(1, 1, 1, 0), 1.5f);
		}
	}
	
	bool mIsEnter;
	public void btnFunction ( int i )
	{
		switch( i )
		{
			case 0:	// 开始游戏
			{
				// Guards against a second tap starting another screen fade while the first is
				// running.
				if( mIsEnter ) return;
				mIsEnter = true;
				SwitchSceenUI.fade(gameObject, "enterSelectUI", 1f);
			}
			break;
			case 1: 	// 退出
			{
				Application.Quit();
			}
			break;
			case 2:	// 分享
			{
				ShareController.instance.PopMenu(0);
			}
			break;
			default:	break;
		}
	}
	
	public void enterSelectUI()
	{
		MainUI.getInstance().closeLoginUI();
		MainUI.getInstance().showSelectUI();
		mIsEnter = false;
	}
	
	/// <summary>
	/// Clears the stored references only; the GameObjects themselves are not destroyed here.
	/// </summary>
	public void release()
	{
		mBgSp = null;
		mClickLab = null;
		mExitBtn = null;
		
		mShareBtn = null;
	}
	
}
