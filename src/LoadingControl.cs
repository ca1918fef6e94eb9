/*
 * Shows a spinning loading indicator while a network request runs and blocks NGUI mouse and touch
 * input until it is removed. Adding it arms a 15 second netDelayError call on Controller. Removing
 * it cancels that call, destroys the indicator and, through the indicator's release, turns input
 * back on.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// <管理器名>
//  LoadingControl
//
// <说明>
//  读取ui 控制类
//
// <作成日>
//  2014.5.28
//------------------------------------------------------------------------------
public class LoadingControl
{
    private RorateLoadingUI _rorateLoadingUI;

    private LoadingControl() { }


    //访问点
    private static LoadingControl mLoadingControl = null;

    //线程锁 
    private static object mLock = new object();


    //同步初始化
    private static void syncInit()
    {
        lock (mLock)
        {
            if (mLoadingControl == null)
            {
                mLoadingControl = new LoadingControl();
            }
        }
    }

    //单件设计模式获取功能API
    public static LoadingControl getInstance()
    {
        if (mLoadingControl == null)
            syncInit();

        return mLoadingControl;
    }


    //添加
    public void addHttpLoading(GameObject _gameObject, Vector3 _position)
    {
        // Cancelling first restarts the timeout, so repeated calls leave one pending
        // netDelayError, due 15 seconds after the latest call.
        Controller.getInstance().CancelInvoke("netDelayError");

        _rorateLoadingUI = _F_Widget.addChild<RorateLoadingUI>(_gameObject, "_rorateLoadingUI");
        _rorateLoadingUI.transform.localPosition = _position;
        UICamera.mainCamera.gameObject.GetComponent<UICamera>().useMouse = false;
        UICamera.mainCamera.gameObject.GetComponent<UICamera>().useTouch = false;

        Controller.getInstance().Invoke("netDelayError", 15f);
    }


    //移除
    public void removeHttpLoading()
    {
        Controller.getInstance().CancelInvoke("netDelayError");

        if (_rorateLoadingUI != null)
        {
            // Destroy is deferred to the end of the frame, so release can still be called on the
            // component right after it.
            GameObject.Destroy(_rorateLoadingUI.gameObject);
            _rorateLoadingUI.release();
        }
    }
}
