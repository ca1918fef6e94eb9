/*
 * Shows the AR screen's back button. Pressing it starts a screen fade, and when the fade finishes,
 * enterSelectUI closes AR and this interface and opens the select interface.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// <管理器名>
//  ARUI
//
// <说明>
//  AR界面
//
// <作成日>
//  2014.5.28
//------------------------------------------------------------------------------
public class ARUI : MonoBehaviour {

    public GameObject mBackBtn;
    private bool mIsEnter = false;

    void Start()
    {
        mBackBtn = _F_Button.buttonWithTexture(gameObject, "BackBtn", ResourceCache.getInstance().atlas("Image/pic_menu"), 
			"return", gameObject, "btnFunction", 1);
        mBackBtn.GetComponent<BoxCollider>().size = new Vector3(150, 150, 0);
        mBackBtn.transform.localPosition = new Vector3(430+90, 280, 0); 
    }

    public void btnFunction(int i)
    {
        switch (i)
        {
		case 0: break;
            case 1:
                // mIsEnter blocks further presses while a fade is running, so a second tap cannot
                // queue another transition. enterSelectUI clears it.
                if (mIsEnter)
                    return;

                mIsEnter = true;
                // The tween calls enterSelectUI by name on this object when it finishes.
                SwitchSceenUI.fade(gameObject, "enterSelectUI", 1);
                break;
            default:
                break;
        }
    }

    public void enterSelectUI() {

        Controller.getInstance().closeAR();
        MainUI.getInstance().closeARUI();
        MainUI.getInstance().showSelectUI();
        mIsEnter = false;
    }

    public void release() {

        mBackBtn = null;
    }
}
