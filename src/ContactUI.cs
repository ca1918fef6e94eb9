/*
 * Builds the contact screen under this object: a background, the logo and company name from
 * Controller's current model details, a message box, and send, phone, website and back buttons
 * that each call btnFunction with their own index. Send turns the typed text into JSON and queues
 * it with Controller. The reply comes back by name to receiveFromMessage, which shows a coloured
 * result label. Warning and result labels share mWarningLab, so only one shows at a time until
 * destoryLab removes it. Phone and website only act on Android, by calling methods on the current
 * Java activity.
 */
using UnityEngine;

public class ContactUI : MonoBehaviour {
    public UISprite mBgSp;
    public GameObject mSendBtn;
    public GameObject mInput;
    public GameObject mBackBtn;
    public GameObject mInputTel;

    public UISprite mLogoSp;

    public UILabel mCompanyNameLab;
    public GameObject mTelBtn;
    public GameObject mWebBtn;

    public UILabel mWarningLab;

    /// <summary>
    /// True while a message is in flight. It makes sendMessage ignore further presses until
    /// receiveFromMessage clears it.
    /// </summary>
    public bool mIsSend = false;

    void Start()
    {
        init();
    }

    public void init()
    {
        mBgSp = _F_Sprite.spriteWithTexture(gameObject, ResourceCache.getInstance().atlas("Image/pic_contact_ui"), "contact_bj");
        mBgSp.name = "BgSp";
        mBgSp.transform.localPosition = Vector3.zero;

        // The last argument is the index passed to btnFunction: 0 send, 1 back, 2 phone, 3
        // website.
        mSendBtn = _F_Button.buttonWithTexture(gameObject, "SendBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "tj", gameObject, "btnFunction", 0);
        mSendBtn.GetComponentInChildren<UISprite>().depth++;
        mSendBtn.transform.localPosition = new Vector3(200, -250, 0);

        mTelBtn = _F_Button.buttonWithTexture(gameObject, "TelBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "dh", gameObject, "btnFunction", 2);
        mTelBtn.transform.localPosition = new Vector3(330, -250, 0);

        mWebBtn = _F_Button.buttonWithTexture(gameObject, "WebBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "yx", gameObject, "btnFunction", 3);
        mWebBtn.transform.localPosition = new Vector3(460, -250, 0);

        // The text given here is the default that btnFunction compares against to detect that
        // nothing was typed.
        mInput = _F_Input.input(gameObject, "NameInput", null, null, 350, "您想对我们说的话...");
        mInput.GetComponent<UIInput>().label.fontSize = 28;
        mInput.transform.localPosition = new Vector3(-90, -175, 0);
        // Kept so the collider can be enlarged further down, after the label has been laid out.
        var mInputBox = mInput.collider.GetComponent<BoxCollider>();
        mInput.GetComponentInChildren<UILabel>().multiLine = false;

        // The label grows in height as text is added, capped at 5 lines. The input itself stops at
        // 150 characters.
        mInput.GetComponentInChildren<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        mInput.GetComponentInChildren<UILabel>().SetDimensions(635, 100);
        mInput.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(-420, 42, 0);
        mInput.GetComponentInChildren<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        mInput.GetComponentInChildren<UILabel>().maxLineCount = 5;

        mInput.GetComponentInChildren<UILabel>().applyGradient = true;
        mInput.GetComponentInChildren<UILabel>().gradientTop = new Color(0.5f, 0.5f, 0.5f);
        mInput.GetComponentInChildren<UILabel>().gradientBottom = new Color(0.5f, 0.5f, 0.5f);

        mInput.GetComponent<UIInput>().characterLimit = 150;

        // The click area is widened to 1090 by 80 and shifted so that it covers the whole enlarged
        // label area.
        mInputBox.center = new Vector3(100, 30, 0);
        mInputBox.size = new Vector3(1090, 80, 0);
        

        mBackBtn = _F_Button.buttonWithTexture(gameObject, "BackBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "return", gameObject, "btnFunction", 1);
        mBackBtn.GetComponent<BoxCollider>().size = new Vector3(150, 150, 0);
        mBackBtn.transform.localPosition = new Vector3(518.73f, 279.1f, 0);

        mLogoSp = _F_Sprite.spriteWithTexture(gameObject, ResourceCache.getInstance().atlas("Image/pic_login_ui"), Controller.getInstance().mSModelDetailNode.logo);
        mLogoSp.name = "LogoSp";
        mLogoSp.transform.localPosition = new Vector3(-440, 275, 0);

        // The bracketed hex prefix is NGUI colour markup that tints the company name.
        mCompanyNameLab = _F_Label.labWithTexture(gameObject, "[393939]" + Controller.getInstance().mSModelDetailNode.company, UIWidget.Pivot.Left);
        mCompanyNameLab.name = "CompanyNameLab";
        mCompanyNameLab.overflowMethod = UILabel.Overflow.ResizeFreely;
        mCompanyNameLab.fontSize = 34;
        mCompanyNameLab.transform.localPosition = new Vector3(-310, 275, 0);
    }

    public void btnFunction(int i)
    {
        switch (i)
        {
            case 0:         //发送
                // The label still showing the default text is treated as an empty message, so a
                // red warning is shown instead of sending.
                if (mInput.GetComponent<UIInput>().label.text.Equals("您想对我们说的话..."))
                {
                    // A label already on screen is left alone, so repeated presses do not stack
                    // warnings.
                    if (mWarningLab == null)
                    {
                        mWarningLab = _F_Label.labWithTexture(gameObject, "[ff0000]请输入留言内容...", UIWidget.Pivot.Center);
                        mWarningLab.name = "ItemNameLab";
                        mWarningLab.overflowMethod = UILabel.Overflow.ResizeFreely;
                        mWarningLab.fontSize = 28;
                        mWarningLab.transform.localPosition = new Vector3(0, -110, 0);
                        // Moves the label toward the centre over 3 seconds and names destoryLab on
                        // this object as the call to make afterwards, which removes the label.
                        _F_Animate.moveTo(mWarningLab.gameObject, gameObject, "destoryLab", mWarningLab.transform.localPosition, Vector3.zero, 3.0f);
                    }
                }
                else
                {
                    sendMessage();
                }
                break;

            case 1:         //返回
                // ProductUI destroys this screen and calls release on it.
                MainUI.getInstance().mProductUI.closeContactUI();
                break;

            case 2:         //热线电话
                // On any other platform the phone and website buttons do nothing.
                if (Application.platform == RuntimePlatform.Android)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    // Asks the current Java activity to run its sendCall method with the telephone
                    // number from the model details.
                    jo.Call("sendCall", Controller.getInstance().mSModelDetailNode.tel);
                }
                break;

            case 3:         //官网
                if (Application.platform == RuntimePlatform.Android)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    jo.Call("openURL", Controller.getInstance().mSModelDetailNode.web);
                }
                break;
        }
    }

    /// <summary>
    /// Only drops references. The objects themselves go when this screen's GameObject is destroyed.
    /// </summary>
    public void release()
    {
        mBgSp = null;
        mSendBtn = null;
        mInput = null;
        mBackBtn = null;
        mInputTel = null;
        mWarningLab = null;

        mLogoSp = null;
        mCompanyNameLab = null;
        mTelBtn = null;
        mWebBtn = null;
    }

    public void sendMessage()
    {
        // While a send is in flight, further presses are ignored.
        if (mIsSend)
        {
            return;
        }
        mIsSend = true;

        FAPDataNode.SMessgae mMessage = new FAPDataNode.SMessgae();
        mMessage.app_id = "APP_ID_PLACEHOLDER";
        mMessage.sender_phone_email = "user@mail.example";
        mMessage.summary = mInput.GetComponent<UIInput>().label.text;
        string mJson = Tools.structToSendString(mMessage);

        Debug.LogError(mJson);
        // The request posts mJson with Constant.mMethod. When the reply arrives it is sent by name
        // to receiveFromMessage on this object.
        Controller.getInstance().addRequest(new HttpRequest(mJson, this.gameObject, "receiveFromMessage", Constant.mMethod));
    }

    /// <summary>
    /// Reached with the server's non-empty reply, or with the error text when the request failed,
    /// so mIsSend is cleared either way.
    /// </summary>
    void receiveFromMessage(string _result)
    {
        Debug.LogError(_result);
        // Only the exact replies "true" or "True" count as success. Any other text, including an
        // error message, shows the failure label.
        if (_result.Equals("true") || _result.Equals("True"))
        {
            // If an earlier label is still showing, no result label appears, but the flag below is
            // still reset.
            if (mWarningLab == null)
            {
                mWarningLab = _F_Label.labWithTexture(gameObject, "[238e23]留言成功！请耐心等待回复...", UIWidget.Pivot.Center);
                mWarningLab.name = "ItemNameLab";
                mWarningLab.overflowMethod = UILabel.Overflow.ResizeFreely;
                mWarningLab.fontSize = 28;
                mWarningLab.transform.localPosition = new Vector3(0, -110, 0);
                _F_Animate.moveTo(mWarningLab.gameObject, gameObject, "destoryLab", mWarningLab.transform.localPosition, Vector3.zero, 3.0f);
            }
        }
        else {
            if (mWarningLab == null)
            {
                mWarningLab = _F_Label.labWithTexture(gameObject, "[ff0000]留言失败！请检查网络...", UIWidget.Pivot.Center);
                mWarningLab.name = "ItemNameLab";
                mWarningLab.overflowMethod = UILabel.Overflow.ResizeFreely;
                mWarningLab.fontSize = 28;
                mWarningLab.transform.localPosition = new Vector3(0, -110, 0);
                _F_Animate.moveTo(mWarningLab.gameObject, gameObject, "destoryLab", mWarningLab.transform.localPosition, Vector3.zero, 3.0f);
            }
        }

        mIsSend = false;
    }

    /// <summary>
    /// Called by name once the label's move animation ends. It is also harmless when the label is
    /// already gone.
    /// </summary>
    public void destoryLab() {
        if (mWarningLab != null) {
            Destroy(mWarningLab.gameObject);
            mWarningLab = null;
        }
    }
}
