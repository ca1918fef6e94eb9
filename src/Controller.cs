/*
 * Keeps one static Controller that survives scene loads and ties the app together. It loads
 * product model prefabs under a 3D scene node and hands each one to the main camera's rotation
 * script. It also toggles an AR object and forwards HTTP requests to a network controller that it
 * polls every physics step. Model loading needs Start to have built mSModelDetailNode first.
 */
using UnityEngine;
using System.Collections;




public class Controller : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in release, so getInstance returns null before Awake and after
    /// release.
    /// </summary>
    private static Controller mController = null;

    public static Controller getInstance()
    {
        return mController;
    }


    NetWorkController mNetWorkController;


    public void release()
    {
        mController = null;
        mTargetModel = null;
        Destroy(gameObject);
    }


    public GameObject mTargetModel;
    public FAPDataNode.SModelDetailNode mSModelDetailNode;

    public GameObject m3DScene;
    public int mIndex;
    bool mIsExiting = false;

    public GameObject mAR;
    void Awake()
    {
        // Keeps this object, and the network controller it owns, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
        mController = this;
        mNetWorkController = new NetWorkController(); 
    }

	void Start () 
	{
        // The product list of this "company1" entry is indexed by show3DScene and changeProduct.
        mSModelDetailNode = new FAPDataNode.SModelDetailNode(FAPData.getInstance().mModelInfoTable["company1"] as Hashtable);

        

        // Expects an FTMusicManger component on this same GameObject.
        getInstance().gameObject.GetComponent<FTMusicManger>().volume = 0;
       

    }

    void FixedUpdate()
    {
        // Polls for network messages once per fixed step.
        listenMessage();
    }


	void ResetExitKey()
	{
		mIsExiting = false;
	}







    /// <summary>
    /// Index i selects a product entry, e.g. respath "chair" loads "ModelPrefabs/chair". Any
    /// previous model is destroyed first, so only one model sits under m3DScene.
    /// </summary>
    public void show3DScene(int i)
    {
        mIndex = i; 
        m3DScene.SetActive(true);
        if (mTargetModel != null)
        {
            Destroy(mTargetModel);
            mTargetModel = null;
        }
        string strpath = "ModelPrefabs/" + (mSModelDetailNode.product[i] as Hashtable)["respath"].ToString();
        mTargetModel = Instantiate(ResourceCache.getInstance().load(strpath)) as GameObject;
        // Parenting and then zeroing localPosition centres the model on the scene node for the
        // camera to rotate around.
        mTargetModel.transform.parent = m3DScene.transform;
        mTargetModel.transform.localPosition = Vector3.zero;
        Camera.main.GetComponent<TouchFollowRotation>().SetTarget(mTargetModel);
        MainUI.getInstance().showProductUI(i);
        
    }

    /// <summary>
    /// Undoes show3DScene in reverse order: UI, model, then the scene node.
    /// </summary>
    public void close3DScene()
    {
        MainUI.getInstance().closeProductUI();
        if (mTargetModel != null)
        {
            Destroy(mTargetModel);
            mTargetModel = null;
        }
        m3DScene.SetActive(false);
    }

    public void showAR()
    {
        if(mAR!=null)
        {
            mAR.SetActive(true);
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        }
    }

    public void closeAR()
    {
        if (mAR != null)
        {
            mAR.SetActive(false);
        }
    }


    /// <summary>
    /// Swaps the model like show3DScene but leaves mIndex, the scene node's active state and the
    /// product UI unchanged.
    /// </summary>
    public void changeProduct(int i)
    {
        if (mTargetModel != null)
        {
            Destroy(mTargetModel);
            mTargetModel = null;
        }
        string strpath = "ModelPrefabs/" + (mSModelDetailNode.product[i] as Hashtable)["respath"].ToString();

        mTargetModel = Instantiate(ResourceCache.getInstance().load(strpath)) as GameObject;
        mTargetModel.transform.parent = m3DScene.transform;
        mTargetModel.transform.localPosition = Vector3.zero;
        Camera.main.GetComponent<TouchFollowRotation>().SetTarget(mTargetModel);
        
    }
    public void addRequest(HttpRequest _request)
    {
        mNetWorkController.addRequest(_request);
    }
    private void listenMessage()
    {
        mNetWorkController.listenMessage();
    }
    public void stopAllRequest()
    {
        mNetWorkController.stopAllRequest();
    }

    /// <summary>
    /// On a network timeout, cancels requests, removes the loading overlay and turns UI mouse and
    /// touch input back on.
    /// </summary>
    public void netDelayError()
    {
        stopAllRequest();
        LoadingControl.getInstance().removeHttpLoading();
        UICamera.mainCamera.gameObject.GetComponent<UICamera>().useMouse = true;
        UICamera.mainCamera.gameObject.GetComponent<UICamera>().useTouch = true;
    }
}
