/*
 * One tile on the selection screen. It shows the product name from mProductInfo, which must be set
 * before initItem runs. A click fades out, then enters AR mode for names containing "(AR)" and
 * otherwise opens the 3D scene for this tile's index. mIsEnter blocks further clicks until the
 * chosen callback runs and clears it.
 */
using UnityEngine;

public class SelectItem : MonoBehaviour {
    public GameObject mSelectBtn;
    public UILabel mItemNameLab;
    public FAPDataNode.ProductInfo mProductInfo;

    public FAPDataNode.ProductFeature mProductFeature;

    public int mIndex;

    public bool mIsEnter = false;

    public void initItem(int i)
    {
        mIndex = i;

        mItemNameLab = _F_Label.labWithTexture(gameObject, "[393939]" + mProductInfo.name, UIWidget.Pivot.Center);
        mItemNameLab.name = "ItemNameLab";
        mItemNameLab.overflowMethod = UILabel.Overflow.ResizeFreely;
        mItemNameLab.fontSize = 28;
        mItemNameLab.transform.localPosition = new Vector3(10, -110, 0);
    }

    void OnClick()
    {
        if (mIsEnter) {
            return;
        }

        mIsEnter = true;
        if (mProductInfo.name.Contains("(AR)"))
        {
            // The name passed here is the method on this object called after the fade.
            SwitchSceenUI.fade(gameObject, "enterAR", 1);
        } else {
            SwitchSceenUI.fade(gameObject, "enter3DScene", 1);
        }
    }

    public void enter3DScene()
    {
        MainUI.getInstance().closeSelectUI();

        // mIndex is the product position given to initItem, which is the same order as
        // Controller's product list.
        Controller.getInstance().show3DScene(mIndex);

        mIsEnter = false;
    }

    public void enterAR()
    {
        MainUI.getInstance().closeSelectUI();

        Controller.getInstance().showAR();
        MainUI.getInstance().showARUI();

        mIsEnter = false;
    }

    /// <summary>
    /// Only drops references. The label itself goes with the tile's GameObject.
    /// </summary>
    public void release()
    {
        mSelectBtn = null;
        mItemNameLab = null;
    }
}
