/*
 * Posts one form to Constant.mHttpUrl through WWW and hands the reply text by name to a method on
 * a target object. sendMessage starts the post only once. receiveMessage is polled until WWW
 * finishes and delivers either the text or the error. It then returns true on the following poll
 * so the queue can drop the request. Setting mIfStop makes every later poll return true without
 * delivering anything.
 */
using UnityEngine;

public class HttpRequest {
    private string mSendBody;

    private GameObject mReceiveObject;

    private string mReceiveFunction;

    private WWW mWWW;

    private bool mIsSending = false;
    private bool mIsReceived = false;

    private string mMethod;

    public bool mIfStop = false;



    public HttpRequest(string _body, GameObject _obj, string _function, string _method)
    {
        mSendBody = _body;
        
        mReceiveObject = _obj;
        mReceiveFunction = _function;

        mMethod = _method;
    }

    public void sendMessage()
    {
        // A request already started, answered or stopped is never posted again.
        if (mIsSending || mIsReceived || mIfStop)
        {
            return;
        }

        // With a null body no WWW is created, yet mIsSending is set. Later polls then stay false
        // unless the request is stopped.
        if (mSendBody != null)
        {
            WWWForm form = new WWWForm();
            // The body travels as field coll_json, next to the method name and the HTTP method
            // from Constant.
            form.AddField("coll_json", mSendBody);
            form.AddField("method", mMethod);
            form.AddField("httpMethod", Constant.mHttpMethod);
            mWWW = new WWW(Constant.mHttpUrl, form);
        }
        mIsSending = true;
    }
    // 当连接服务器得到返回处理
    public bool receiveMessage()
    {
        if (mIfStop)
        {
            return true;
        }

        if (!mIsSending)
        {
            return false;
        }
        if (mIsReceived)
        {
            return true;
        }
        if (mWWW == null)
        {
            return false;
        }

        if (mWWW.isDone)
        {
            if (mWWW.error != null)
            {
                //失败
                Debug.LogError(mWWW.error);
                netWorkStringCompleted(mWWW.error);
            }
            else
            {
                netWorkStringCompleted(mWWW.text);
            }
            mWWW = null;
            mIsReceived = true;
        }
        // The poll that delivers still returns false. mIsReceived makes the next poll return true.
        return false;
    }

    public void netWorkStringCompleted(string _result)
    {
        // An empty reply or error text is not passed on, so the receiver is never called for it.
        if (_result.Equals(string.Empty))
        {
            return;
        }
        
        if (mReceiveObject != null)
        {
            // DontRequireReceiver means a target without that method raises no error.
            mReceiveObject.SendMessage(mReceiveFunction, _result, SendMessageOptions.DontRequireReceiver);
        }
    }
}
