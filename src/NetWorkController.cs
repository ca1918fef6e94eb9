/*
 * Wraps one HttpQueue. Each listenMessage call first polls finished or stopped requests out, then
 * starts any that are waiting, so a request added earlier is started on the next call.
 */
using UnityEngine;

public class NetWorkController  {
    HttpQueue mHttpQueue = new HttpQueue();
    
    public NetWorkController()
    {
    }

    public void listenMessage()
    {
        mHttpQueue.receiveMessage();
        mHttpQueue.sendMessage();
    }

    public void addRequest(HttpRequest _request)
    {
        mHttpQueue.addHttpQueue(_request);
    }

    public void stopAllRequest()
    {
        mHttpQueue.stopAllRequest();
    }
}
