/*
 * Manages the app's screen panels from one object reachable through a static instance. Start opens
 * the login panel. Each show method builds its panel as a child of this object only when none is
 * held. Each close method destroys the panel's object, calls its release and clears the field, so
 * a later show rebuilds it.
 */
using UnityEngine;
using System.Collections;

public class MainUI : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake and cleared by release, so getInstance returns null before Awake or after
	/// release.
	/// </summary>
	private static MainUI mMainUI=null;
	
    /// <summary>
    /// Orientation toggle state; it starts false, so the first changeOrientation call selects
    /// portrait.
    /// </summary>
    bool mIfChange;
    public ProductUI mProductUI;
    public SelectUI mSelectUI;
    public LoginUI mLoginUI;
    public ARUI mARUI;
    public Camera mUICamera;
	
	void Awake()
	{
		mMainUI=this;
	}
	
	// Use this for initialization
	void Start () {
		showLoginUI();
	}
	
    public void showLoginUI()
    {
		if(mLoginUI==null){
			mLoginUI=_F_Widget.addChild<LoginUI>(gameObject,"LoginUI");
			mLoginUI.transform.localPosition=Vector3.zero;
		}
    }
	
	public void closeLoginUI()
	{
		if(mLoginUI!=null){
			Destroy(mLoginUI.gameObject);
			mLoginUI.release();
			mLoginUI=null;
		}
	}
	
    public void showProductUI(int i)
    {
		if(mProductUI==null){
			mProductUI=_F_Widget.addChild<ProductUI>(gameObject,"ProductUI");
			// Index i picks an entry from the controller's product list, and the info is assigned
			// before init runs.
			mProductUI.mProductInfo=new FAPDataNode.ProductInfo(Controller.getInstance().mSModelDetailNode.product[i] as System.Collections.Hashtable);
			mProductUI.init();
			mProductUI.transform.localPosition=Vector3.zero;
		}
    }
	
	public void closeProductUI()
	{
		if(mProductUI!=null){
			Destroy(mProductUI.gameObject);
			mProductUI.release();
			mProductUI=null;
		}
	}
    
	public void showSelectUI()
	{
		if(mSelectUI==null){
            // The UI camera clears to skybox only while the select panel is shown.
            mUICamera.clearFlags = CameraClearFlags.Skybox;
			mSelectUI=_F_Widget.addChild<SelectUI>(gameObject,"SelectUI");
			mSelectUI.transform.localPosition=Vector3.zero;
		}
	}
	
	public void closeSelectUI()
	{
        // Clear flags are reset to depth even when no select panel is open.
        mUICamera.clearFlags = CameraClearFlags.Depth;
		if(mSelectUI!=null)
		{
			Destroy(mSelectUI.gameObject);
			mSelectUI.release();
			mSelectUI=null;
		}
	}
	
	public void showARUI()
	{
		if(mARUI==null){
			mARUI=_F_Widget.addChild<ARUI>(gameObject,"ARUI");
			mARUI.transform.localPosition=Vector3.zero;
		}
	}
	
	public void closeARUI()
	{
		if(mARUI!=null)
		{
			Destroy(mARUI.gameObject);
			mARUI.release();
			mARUI=null;
		}
	}
    
	
	public void changeOrientation()
	{
		if(mIfChange==true)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			mIfChange=false;
		}
		else
		{
			Screen.orientation = ScreenOrientation.Portrait;
			mIfChange=true;
		}
	}
    
	public void release()
	{
		// Unlike the close methods, this calls each panel's release without destroying its game
		// object.
		mMainUI=null;
		if(mProductUI!=null)
		{
			mProductUI.release();
			mProductUI=null;
		}
		if(mSelectUI!=null)
		{
			mSelectUI.release();
			mSelectUI=null;
		}
		if(mLoginUI!=null)
		{
			mLoginUI.release();
			mLoginUI=null;
		}
		if(mARUI!=null)
		{
			mARUI.release();
			mARUI=null;
		}
	}

	public static MainUI getInstance()
	{
		return mMainUI;
	}

}
