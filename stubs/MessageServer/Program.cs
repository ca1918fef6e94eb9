// Stand-in for the exhibit portal's REST router that takes the showroom's messages. It listens on
// 127.0.0.1 only. A form post whose method is dalrozo.message.app.leave.word.send and whose
// coll_json holds non-empty app_id, sender_phone_email and summary is printed and answered true;
// anything else is answered false.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

public class MessageServer
{
	public static void Main(string[] args)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8080") + "/");
		listener.Start();
		Console.WriteLine("message server: listening on " + string.Join(" ", listener.Prefixes));
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			byte[] reply = Encoding.UTF8.GetBytes(accept(HttpUtility.ParseQueryString(body)) ? "true" : "false");
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}

	static bool accept(NameValueCollection form)
	{
		if (form["method"] != "dalrozo.message.app.leave.word.send" || form["coll_json"] == null) return false;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(form["coll_json"]))
			{
				foreach (string key in new[] { "app_id", "sender_phone_email", "summary" })
				{
					JsonElement value;
					if (doc.RootElement.ValueKind != JsonValueKind.Object || !doc.RootElement.TryGetProperty(key, out value) || value.ValueKind != JsonValueKind.String || value.GetString().Length == 0) return false;
				}
			}
		}
		catch (JsonException)
		{
			return false;
		}
		Console.WriteLine("message server: message " + form["coll_json"]);
		return true;
	}
}
