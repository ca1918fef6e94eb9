/*
 * Configures the share SDK once at start and, on request, opens its share menu with a fresh
 * screenshot, storing a text summary of each share result in msg. Awake puts the latest instance
 * in a static field so other code can reach it.
 */
using UnityEngine;
using System;
using System.Collections;
using cn.sharesdk.unity3d;

public class ShareController : MonoBehaviour {

	public static ShareController instance;

	private string msg;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// The SDK is given this object's name to route callbacks to it, so renaming the object
		// afterwards breaks that link.
		ShareSDK.setCallbackObjectName(gameObject.name);
		ShareSDK.open("YOUR_SHARESDK_APP_KEY");
		
		Hashtable sinaWeibo = new Hashtable();
		sinaWeibo.Add("app_key", "YOUR_WEIBO_APP_KEY");
		sinaWeibo.Add("app_secret", "YOUR_WEIBO_APP_SECRET");
		sinaWeibo.Add("redirect_uri", "http://www.showroom.example");
		ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, sinaWeibo); //新浪微博客户端权限
		
		//微信测试
		Hashtable wechatFav = new Hashtable();
		wechatFav.Add("app_id", "YOUR_WECHAT_APP_ID");
		ShareSDK.setPlatformConfig(PlatformType.WeChatFav, wechatFav); //微信权限

		Hashtable wechatSession = new Hashtable();
		wechatSession.Add("app_id", "YOUR_WECHAT_APP_ID");
		ShareSDK.setPlatformConfig(PlatformType.WeChatSession, wechatSession); //微信权限

		Hashtable wechatTimeline = new Hashtable();
		wechatTimeline.Add("app_id", "YOUR_WECHAT_APP_ID");
		ShareSDK.setPlatformConfig(PlatformType.WeChatTimeline, wechatTimeline); //微信权限	
	}

	public void PopMenu(int type){
		ShowShareMenu("小伙伴们快来看看这！！","快来看看这间网上的数字展览馆");
	}
	
	public void ShowShareMenu(string contentStr,string titleStr){
		// The screenshot is written at the end of the frame under the relative name screen.png. On
		// device that lands in persistentDataPath, which the image entry points to.
		Application.CaptureScreenshot("screen.png");

		Hashtable content = new Hashtable();
		content["content"] = contentStr;
		content["image"] = Application.persistentDataPath + "/screen.png";
		content["title"] = titleStr;
		content["description"] = contentStr;
		content["url"] = "http://www.showroom.example";
		content["type"] = Convert.ToString(2);
		content["siteUrl"] = "http://www.showroom.example";

		ShareResultEvent re = new ShareResultEvent(ShareResultHandler);
		ShareSDK.showShareMenu(null, content, 100, 100, MenuArrowDirection.Up, re);
	}

	/// <summary>
	/// States other than success, failure or cancel leave msg unchanged. On failure, error_code and
	/// error_msg are read from the error table.
	/// </summary>
	void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end) {
		if (state == ResponseState.Success) {
			msg = "分享成功";
			msg += MiniJSON.jsonEncode (shareInfo);
		} else if (state == ResponseState.Fail) {
			msg = "分享失败";
			msg += "fail! error code = " + error ["error_code"] + "; error msg = " + error ["error_msg"];
		} else if (state == ResponseState.Cancel) {
			msg = "cancel !";
		}
	}
}
