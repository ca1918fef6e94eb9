/*
 * Builds the product selection screen: a back button, then one SelectItem tile and one preview
 * model for each product in Controller's list. Each model is instantiated from
 * ModelPrefabs/respath, moved with its whole hierarchy onto layer 8, and kept in mGameObjList so
 * that release can destroy it. Back fades out, then enterLoginUI closes this screen and shows the
 * login screen, and mIsEnter blocks repeat presses in between.
 */
using UnityEngine;
using System.Collections;

public class SelectUI : MonoBehaviour {
    public GameObject mBackBtn;
    public System.Collections.ArrayList mGameObjList = new System.Collections.ArrayList();

    private bool mIsEnter = false;

    void Start () {
        init();
	}

    public void init()
    {
        //添加返回图标
        mBackBtn = _F_Button.buttonWithTexture(gameObject, "BackBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), "return", gameObject, "btnFunction", 1);
        mBackBtn.GetComponent<BoxCollider>().size = new Vector3(150, 150, 0);
        mBackBtn.transform.localPosition = new Vector3(520, 280, 0);

        int mCount = Controller.getInstance().mSModelDetailNode.product.Count;
        for (int i = 0; i < mCount; i ++)
        {
            var mSelectItem = _F_Widget.addChild<SelectItem>(gameObject, i + "_selectItem");
            // The tile needs mProductInfo before initItem, which reads its name for the label.
            mSelectItem.mProductInfo = new FAPDataNode.ProductInfo(Controller.getInstance().mSModelDetailNode.product[i] as System.Collections.Hashtable);
            mSelectItem.initItem(i);

            // The tile gets a 200 by 200 collider so that it receives the click that opens the
            // product.
            BoxCollider mItemBox = mSelectItem.gameObject.AddComponent<BoxCollider>();
            mItemBox.name = i + "_box";
            mItemBox.size = new Vector3(200, 200, 0);

            // Tiles repeat every 4 products, at x -192, 168, 528 and 888. A fifth product lands on
            // the first tile's spot.
            int j = i % 4;

            mSelectItem.transform.localPosition = new Vector3(-192 + j * 360, 0, 0);

            GameObject mObj = Instantiate(ResourceCache.getInstance().load("ModelPrefabs/" + mSelectItem.mProductInfo.respath)) as GameObject;
            // Layer is not inherited by children, so a breadth-first walk sets layer 8 on the
            // model and on every descendant.
            System.Collections.Generic.Queue<GameObject> queue = new System.Collections.Generic.Queue<GameObject>();
            queue.Enqueue(mObj);
            while (queue.Count > 0)
            {
                GameObject currentObject = queue.Dequeue();
				currentObject.layer = 8;    

                foreach (Transform childTransform in currentObject.transform)
                {
                    queue.Enqueue(childTransform.gameObject);
                }
            }
            mObj.name = i + "_obj";
            mObj.transform.eulerAngles = new Vector3(0, -160, 0); //新车放置角度
            // Models are spaced 1 unit apart without the wrap by 4 that the tiles use, so the
            // third model sits at x 1.5.
            mObj.transform.localPosition = new Vector3(-0.5f + 1 * i, -0.2f, 0);
            mObj.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);

            mGameObjList.Add(mObj);
        }
    }

    public void btnFunction(int i)
    {
        switch (i)
        {
            // Index 0 is accepted but does nothing. Only the back button, index 1, is wired.
            case 0:
                break;

            case 1:     //返回
                if (mIsEnter)
                {
                    return;
                }

                mIsEnter = true;
                SwitchSceenUI.fade(gameObject, "enterLoginUI", 1);
                break; 

            default:
                break;
        }
    }

    public void enterLoginUI()
    {
        MainUI.getInstance().closeSelectUI();
        MainUI.getInstance().showLoginUI();

        mIsEnter = false;
    }

    public void release()
    {
        // Destroys the preview models, which are not children of this object. The tiles go when
        // this screen's GameObject is destroyed.
        if (mGameObjList != null) {
            int mSize = mGameObjList.Count;
            for (int i = 0; i < mSize; i++)
            {
                Destroy((mGameObjList[i] as GameObject));
            }
            mGameObjList.Clear();
            mGameObjList = null;
        }

        mBackBtn = null;
    }
}
