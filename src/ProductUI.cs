/*
 * Drives the product viewing screen. A row of buttons plus left and right arrows each call
 * btnFunction with an index: 0 left, 1 right, 2 back, 3 feature, 4 colour, 5 animation, 6 message,
 * 7 music, 8 share. The arrows step Controller's mIndex and rebuild mProductInfo from the matching
 * product hashtable. The other indices cycle features, textures and the "Take 001" clip on
 * Controller's target model, toggle music volume, open sharing, or open the child ContactUI. Back
 * fades out and then enterSelectUI closes the 3D scene and shows the selection screen.
 */
using UnityEngine;
using System.Collections;

public class ProductUI : MonoBehaviour {
    public GameObject mLeftBtn;
    public GameObject mRightBtn;

    public UISprite mBgSp;

    public GameObject mBackBtn;
    public GameObject mFeatureBtn;
    public GameObject mChangeColorBtn;
    public GameObject mAniBtn;
    public GameObject mMusicBtn;
    public GameObject mFenxiangBtn;
    public GameObject mMessageBtn;

    public UISprite mFeatureSp;
    public UISprite mChangeColorSp;
    public UISprite mAniSp;

    public FAPDataNode.ProductInfo mProductInfo;

    public FAPDataNode.ProductFeature mProductFeature;

    /// <summary>
    /// Index of the next colour texture to apply. It goes back to 0 when the product changes.
    /// </summary>
    public int mColorIndex = 0;

    /// <summary>
    /// True when the next animation press should play the clip backward from its end.
    /// </summary>
    private bool mIfReturn = false;

    /// <summary>
    /// Buttons made by addBtns, kept so that the next call can destroy them first.
    /// </summary>
    private System.Collections.ArrayList mBtnList = new System.Collections.ArrayList();

    /// <summary>
    /// Index of the next feature to show. It wraps to 0 after the last one.
    /// </summary>
    public int mFeatureIndex = 0;

    public ContactUI mContactUI;

    /// <summary>
    /// Set while the back fade runs, so repeated presses start only one transition. enterSelectUI
    /// clears it.
    /// </summary>
    private bool mIsEnter = false;

    public void init()
    {
        //添加返回图标
        mBackBtn = _F_Button.buttonWithTexture(gameObject, "BackBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "return", gameObject, "btnFunction", 2);
        mBackBtn.GetComponent<BoxCollider>().size = new Vector3(150, 150, 0);
        mBackBtn.transform.localPosition = new Vector3(520, 280, 0);

        mFeatureBtn = _F_Button.buttonWithTexture(gameObject, "FeatureBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "td", gameObject, "btnFunction", 3);
        mFeatureBtn.transform.localPosition = new Vector3(-240, -250, 0);

        mAniBtn = _F_Button.buttonWithTexture(gameObject, "AniBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "dd", gameObject, "btnFunction", 5);
        mAniBtn.transform.localPosition = new Vector3(-120, -250, 0);

        mMusicBtn = _F_Button.buttonWithTexture(gameObject, "MusicBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "yy", gameObject, "btnFunction", 7);
        mMusicBtn.transform.localPosition = new Vector3(0, -250, 0);

        mFenxiangBtn = _F_Button.buttonWithTexture(gameObject, "FenxiangBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "fx", gameObject, "btnFunction", 8);
        mFenxiangBtn.transform.localPosition = new Vector3(120, -250, 0);

        mMessageBtn = _F_Button.buttonWithTexture(gameObject, "MessageBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "ly", gameObject, "btnFunction", 6);
        mMessageBtn.transform.localPosition = new Vector3(240, -250, 0);

        mLeftBtn = _F_Button.buttonWithTexture(gameObject, "LeftBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "left", gameObject, "btnFunction", 0);
        mLeftBtn.transform.localPosition = new Vector3(-520, 0, 0);

        mRightBtn = _F_Button.buttonWithTexture(gameObject, "RightBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "right", gameObject, "btnFunction", 1);
        mRightBtn.transform.localPosition = new Vector3(520, 0, 0);
        // Needs both arrows created above, since it toggles them against the current product
        // index.
        changeBtn();
    }

    /// <summary>
    /// Replaces the per-product buttons with one per entry in mProductInfo.buttons, centred 120
    /// apart. Two entries sit at x -60 and 60; three sit at -120, 0 and 120. A count of 0 or more
    /// than 3 creates none.
    /// </summary>
    public void addBtns()
    {
        if (mBtnList != null) {
            int mSize = mBtnList.Count;
            for (int i = mSize - 1; i >= 0; i--)
            {
                Destroy(mBtnList[i] as GameObject);
                mBtnList.RemoveAt(i);
            }
            mBtnList.Clear();
        }


        int mCount = mProductInfo.buttons.Count;
        if (mCount == 1)
        {
            for (int i = 0; i < mCount; i++)
            {
                // An entry that matches none of the three names keeps the empty sprite and index
                // 0, which behaves like the left arrow.
                string mSpName = string.Empty;
                int mFunction = 0;
                if (mProductInfo.buttons[i].ToString().Equals("feature"))
                {
                    mSpName = "btn_01";
                    mFunction = 3;
                    
                }
                else if (mProductInfo.buttons[i].ToString().Equals("color"))
                {
                    mSpName = "btn_02";
                    mFunction = 4;
                }
                else if (mProductInfo.buttons[i].ToString().Equals("animation"))
                {
                    mSpName = "btn_03";
                    mFunction = 5;
                }
                GameObject mBtn = _F_Button.buttonWithTexture(gameObject, i + "_btn", ResourceCache.getInstance().atlas("Image/pic_main_ui"), mSpName, gameObject, "btnFunction", mFunction);
                mBtn.transform.localPosition = new Vector3(0, -250, 0);
                mBtnList.Add(mBtn);
            }
        }
        else if (mCount == 2)
        {
            for (int i = 0; i < mCount; i++)
            {
                string mSpName = string.Empty;
                int mFunction = 0;
                if (mProductInfo.buttons[i].ToString().Equals("feature"))
                {
                    mSpName = "btn_01";
                    mFunction = 3;
                }
                else if (mProductInfo.buttons[i].ToString().Equals("color"))
                {
                    mSpName = "btn_02";
                    mFunction = 4;
                }
                else if (mProductInfo.buttons[i].ToString().Equals("animation"))
                {
                    mSpName = "btn_03";
                    mFunction = 5;
                }
                GameObject mBtn = _F_Button.buttonWithTexture(gameObject, i + "_btn", ResourceCache.getInstance().atlas("Image/pic_main_ui"), mSpName, gameObject, "btnFunction", mFunction);
                mBtn.transform.localPosition = new Vector3(-60 + i * 120, -250, 0);
                mBtnList.Add(mBtn);
            }
        }
        else if (mCount == 3)
        {
            for (int i = 0; i < mCount; i++)
            {
                string mSpName = string.Empty;
                int mFunction = 0;
                if (mProductInfo.buttons[i].ToString().Equals("feature"))
                {
                    mSpName = "btn_01";
                    mFunction = 3;
                }
                else if (mProductInfo.buttons[i].ToString().Equals("color"))
                {
                    mSpName = "btn_02";
                    mFunction = 4;
                }
                else if (mProductInfo.buttons[i].ToString().Equals("animation"))
                {
                    mSpName = "btn_03";
                    mFunction = 5;
                }
                GameObject mBtn = _F_Button.buttonWithTexture(gameObject, i + "_btn", ResourceCache.getInstance().atlas("Image/pic_main_ui"), mSpName, gameObject, "btnFunction", mFunction);
                mBtn.transform.localPosition = new Vector3(-120 + i * 120, -250, 0);
                mBtnList.Add(mBtn);
            }
        }
    }

    public void btnFunction(int i)
    {
        switch (i)
        {
            case 0:
                mColorIndex = 0;

                // The pre-decrement changes Controller's own mIndex before changeProduct sees it.
                // Nothing here checks the bound. changeBtn hiding the left arrow at index 0 is
                // what keeps it in range.
                Controller.getInstance().changeProduct(--Controller.getInstance().mIndex);
                // mProductInfo must be rebuilt for the new index, since the feature, colour and
                // button lists below all read from it.
                mProductInfo = new FAPDataNode.ProductInfo(Controller.getInstance().mSModelDetailNode.product[Controller.getInstance().mIndex] as System.Collections.Hashtable);
                changeBtn();
                // Resets so that the new product's animation first plays forward and its features
                // restart at the first one.
                mIfReturn = false;

                mFeatureIndex = 0;
                break;

            case 1:
                mColorIndex = 0;

                Controller.getInstance().changeProduct(++Controller.getInstance().mIndex);
                mProductInfo = new FAPDataNode.ProductInfo(Controller.getInstance().mSModelDetailNode.product[Controller.getInstance().mIndex] as System.Collections.Hashtable);
                changeBtn();
                mIfReturn = false;

                mFeatureIndex = 0;
                break;

            case 2:
                if (mIsEnter) {
                    return;
                }

                mIsEnter = true;
                // Fades out, then calls enterSelectUI on this object by name.
                SwitchSceenUI.fade(gameObject, "enterSelectUI", 1);
                break;

            case 3:
                // Pressing with no features does nothing, which also keeps mFeatureIndex from
                // indexing an empty list.
                if (mProductInfo.feature.Count == 0)
                {
                    return;
                }

                Camera.main.GetComponent<ProductFeature>().enabled = true;
                Camera.main.GetComponent<ProductFeature>().SetFeaturePosition(new FAPDataNode.ProductFeature(mProductInfo.feature[mFeatureIndex] as System.Collections.Hashtable), Controller.getInstance().mTargetModel.transform);

                // Needs an object named featuresp in the scene. Its sprite becomes "a" plus the
                // index just shown.
                GameObject.Find("featuresp").GetComponent<UISprite>().spriteName = "a" + mFeatureIndex;

                // With 3 features, successive presses show 0, 1, 2, 0 and so on.
                mFeatureIndex++;
                if (mFeatureIndex == mProductInfo.feature.Count)
                {
                    mFeatureIndex = 0;
                }
                
                break;

            case 4:
                if (mProductInfo.color.Count == 0)
                {
                    return;
                }

                // Looks up the model's child whose name matches the clone's name without
                // "(Clone)". Its main texture is set to Materials/respath/colour-name.
                Controller.getInstance().mTargetModel.transform.FindChild(Controller.getInstance().mTargetModel.name.Replace("(Clone)", string.Empty)).renderer.material.mainTexture = ResourceCache.getInstance().load("Materials/" + mProductInfo.respath + "/" + mProductInfo.color[mColorIndex].ToString()) as Texture;
                
                // Wraps the same way as the feature index. With 2 colours, presses apply 0, 1, 0.
                mColorIndex ++;
                if (mColorIndex == mProductInfo.color.Count)
                {
                    mColorIndex = 0;
                }
                
                break;

            case 5:
                if (Controller.getInstance().mTargetModel.animation == null)
                {
                    return;
                }
                // A press while the clip is playing is ignored, so a run is never reversed midway.
                if (Controller.getInstance().mTargetModel.animation.isPlaying)
                {
                    return;
                }
                // Presses alternate direction. The first plays forward. The second starts at the
                // clip's end with speed -1 and plays back to the start.
                if (mIfReturn)
                {
                    Controller.getInstance().mTargetModel.animation["Take 001"].time = Controller.getInstance().mTargetModel.animation["Take 001"].clip.length;
                    Controller.getInstance().mTargetModel.animation["Take 001"].speed = -1;
                    mIfReturn = false;
                }
                else
                {
                    Controller.getInstance().mTargetModel.animation["Take 001"].speed = 1;
                    mIfReturn = true;
                }

                Controller.getInstance().mTargetModel.animation.Play("Take 001");
                break;

            case 6:
                showContactUI();
                break;

            case 7:
                // Any non-zero volume is muted. Only a volume of exactly 0 is restored, to 1.
                if (Controller.getInstance().gameObject.GetComponent<FTMusicManger>().volume == 0)
                {
                    Controller.getInstance().gameObject.GetComponent<FTMusicManger>().volume = 1;
                }
                else
                {
                    Controller.getInstance().gameObject.GetComponent<FTMusicManger>().volume = 0;
                }
                break;

            case 8:
                ShareController.instance.PopMenu(0);
                break;
        }   
    }

    /// <summary>
    /// Runs after the fade. It closes the 3D scene and this screen before showing the selection
    /// screen, then allows back presses again.
    /// </summary>
    public void enterSelectUI()
    {
        Controller.getInstance().close3DScene();

        MainUI.getInstance().closeProductUI();
        MainUI.getInstance().showSelectUI();

        mIsEnter = false;
    }

    public void changeBtn()
    {
        // At each end that arrow is hidden and the other shown, unless the first product is also the
        // last.
        if (Controller.getInstance().mIndex == 0)  //第一个
        {
            mLeftBtn.SetActive(false);
            mRightBtn.SetActive(Controller.getInstance().mSModelDetailNode.product.Count > 1);
        }
        else if (Controller.getInstance().mIndex == Controller.getInstance().mSModelDetailNode.product.Count - 1)  //最后一个
        {
            mLeftBtn.SetActive(true);
            mRightBtn.SetActive(false);
        }
        else
        {
            mLeftBtn.SetActive(true);
            mRightBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Creates the contact screen only once. Later presses do nothing while it is open.
    /// </summary>
    public void showContactUI()
    {
        if (mContactUI == null)
        {
            mContactUI = _F_Widget.addChild<ContactUI>(gameObject, "ContactUI");
            mContactUI.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so release can still run on the
    /// component right after.
    /// </summary>
    public void closeContactUI()
    {
        if (mContactUI != null) {
            Destroy(mContactUI.gameObject);
            mContactUI.release();
            mContactUI = null;
        }
    }

    /// <summary>
    /// Drops references and destroys any open contact screen. mBtnList and its buttons are left as
    /// they are.
    /// </summary>
    public void release()
    {
        mLeftBtn = null;
        mRightBtn = null;
        mBgSp = null;
        mBackBtn = null;
        mFeatureBtn = null;
        mChangeColorBtn = null;
        mAniBtn = null;
        mMusicBtn = null;
        mFenxiangBtn = null;
        mMessageBtn = null;
        mFeatureSp = null;
        mChangeColorSp = null;
        mAniSp = null;

        if (mContactUI != null) {
            Destroy(mContactUI.gameObject);
            mContactUI = null;
        }
    }
}
