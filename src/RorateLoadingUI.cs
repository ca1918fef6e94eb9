/*
 * Draws a gear sprite at twice its scale and spins it every frame as a busy indicator. release
 * restores the NGUI mouse and touch input that LoadingControl turns off.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// <管理器名>
//  RorateLoadingUI
//
// <说明>
//  后台链接ui
//
// <作成日>
//  2014.5.28
//------------------------------------------------------------------------------
public class RorateLoadingUI : MonoBehaviour
{
    //旋转角度
    private int mRorateAngle;

    //loading属性
    private UISprite mLoadingSp;

    //Use this for initialization
    void Start()
    {
        mRorateAngle = 360;

        mLoadingSp = _F_Sprite.spriteWithTexture(gameObject, ResourceCache.getInstance().atlas("Image/pic_main_ui"), "gear");
        mLoadingSp.depth += 10;
        mLoadingSp.transform.localScale = new Vector3(2, 2, 1);
        mLoadingSp.transform.localPosition = Vector3.zero;
        mLoadingSp.transform.eulerAngles = new Vector3(0, 0, mRorateAngle);
    }

    // Update is called once per frame
    void Update()
    {
        // The angle drops by 10 degrees each frame and wraps from 0 back to 360, so one full turn
        // takes 36 frames whatever the frame time.
        mRorateAngle -= 10;
        if (mRorateAngle <= 0)
        {
            mRorateAngle = 360;
        }
        mLoadingSp.transform.eulerAngles = new Vector3(0, 0, mRorateAngle);
    }

    public void release()
    {
        UICamera.mainCamera.gameObject.GetComponent<UICamera>().useMouse = true;
        UICamera.mainCamera.gameObject.GetComponent<UICamera>().useTouch = true;
        mLoadingSp = null;
    }
}
