/*
 * Lazily creates one shared FAPData that decodes the company JSON into a Hashtable when
 * constructed. getInstance checks for null outside the lock and again inside it, so concurrent
 * first calls build a single instance.
 */
using System.Collections;
using UnityEngine;


//------------------------------------------------------------------------------
// <管理器名>
//  FAPData
//
// <说明>
//  数据
//
// <作成日>
//  2014.5.28
//------------------------------------------------------------------------------
public class FAPData
{
    public Hashtable mModelInfoTable;

    private FAPData() {
        init();
    }
    
    //访问点
    private static FAPData mFAPData = null;

    //线程锁 
    private static object mLock = new object();


    //同步初始化
    private static void syncInit()
    {
        lock (mLock)
        {
            if (mFAPData == null)
            {
                mFAPData = new FAPData();
            }
        }
    }

    //单件设计模式获取功能API
    public static FAPData getInstance()
    {
        if (mFAPData == null)
            syncInit();

        return mFAPData;
    }

    //释放
    public void release() {

        // Only the shared reference is dropped, so the next getInstance builds a new instance and
        // reads the JSON again.
        mFAPData = null;
    }

    public void init() {

        // If the decoded top level is not a JSON object, the as cast leaves the table null.
        mModelInfoTable = NGUIJson.jsonDecode(ResourceCache.getInstance().readJson("Json/json_company")) as Hashtable;

    }
}
