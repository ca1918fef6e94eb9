/*
 * Holds pending HttpRequest objects with the newest at index 0 and the oldest at the end.
 * sendMessage starts each request not already started. receiveMessage polls each one and drops
 * those reporting finished or stopped. stopAllRequest flags every request, so the next poll
 * removes them all.
 */
using UnityEngine;

public class HttpQueue  {
    private System.Collections.Generic.List<HttpRequest> _httpQueue;

    public HttpQueue()
    {
        _httpQueue = new System.Collections.Generic.List<HttpRequest>();
    }

    public void addHttpQueue(HttpRequest request)
    {
        // Inserting at the front keeps the oldest request at the last index, which is the one
        // getHttpQueue returns and removeHttpQueue drops.
        _httpQueue.Insert(0, request);
    }

    public void removeHttpQueue()
    {
        if (_httpQueue.Count == 0)
        {
            return;
        }
        _httpQueue.RemoveAt(_httpQueue.Count - 1);
    }

    public HttpRequest getHttpQueue()
    {
        if (_httpQueue.Count == 0)
        {
            return null;
        }

        return _httpQueue[_httpQueue.Count - 1];
    }

    public void sendMessage()
    {
        int count = _httpQueue.Count;
        for (int i = 0; i < count; ++i)
        {
            HttpRequest request = _httpQueue[i];
            request.sendMessage();
        }
    }

    public void removeRequest(HttpRequest request)
    {
        if (_httpQueue.Contains(request))
        {
            _httpQueue.Remove(request);
        }
    }

    public void receiveMessage()
    {
        // Walking backward lets Remove delete entries without skipping the one after.
        for (int i = _httpQueue.Count - 1; i >= 0; --i)
        {
            HttpRequest request = _httpQueue[i];
            // A request returns true one poll after it has delivered its reply, or as soon as it
            // is stopped.
            if (request.receiveMessage())
            {
                _httpQueue.Remove(request);
            }
        }
    }

    public void stopAllRequest()
    {
        for (int i = 0; i < _httpQueue.Count; i ++) {
            HttpRequest request = _httpQueue[i];
            request.mIfStop = true;
        }
    }
}   
