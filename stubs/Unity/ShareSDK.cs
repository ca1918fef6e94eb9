// Stand-in for ShareSDK (cn.sharesdk.unity3d) with its MiniJSON: no share client is on this device,
// so the calls are printed and the share menu reports Cancel.
using System;
using System.Collections;
using System.Text.Json;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType { SinaWeibo = 1, WeChatSession = 22, WeChatTimeline = 23, WeChatFav = 37 }
	public enum MenuArrowDirection { Up = 1 }
	public enum ResponseState { Success = 1, Fail = 2, Cancel = 3 }

	public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

	public class ShareSDK
	{
		public static void setCallbackObjectName(string objectName) { Console.WriteLine("share: callback object " + objectName); }

		public static void open(string appKey) { Console.WriteLine("share: open " + appKey); }

		public static void setPlatformConfig(PlatformType type, Hashtable configInfo) { Console.WriteLine("share: config " + type + " " + MiniJSON.jsonEncode(configInfo)); }

		public static void showShareMenu(ArrayList platforms, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
		{
			Console.WriteLine("share: menu " + MiniJSON.jsonEncode(content));
			// The handler runs before showShareMenu returns and names SinaWeibo whatever was
			// listed; the real SDK answers only after the user picks.
			resultHandler(ResponseState.Cancel, PlatformType.SinaWeibo, null, null, true);
		}
	}

	public class MiniJSON
	{
		public static string jsonEncode(object json) { return JsonSerializer.Serialize(json, new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }); }
	}
}
