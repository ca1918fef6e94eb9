/*
 * Tests the HTTP path from request to receiver: the request queue, a single request's send and
 * receive steps, the Controller sending queued requests, and the loading spinner's time-out. Each
 * request's reply is served from a temporary file whose URL is written into Constant.mHttpUrl, so
 * every case controls what comes back. Scene.until runs frames until a request reports it is
 * finished. The cases share static state (Constant.mHttpUrl, Debug.errors, singletons), and the
 * assembly turns off parallel test runs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class Receiver : MonoBehaviour
{
	/// <summary>
	/// Stays null until a reply is delivered, so the tests read null as "nothing was delivered".
	/// </summary>
	public string mReply;

	void receive(string reply) { mReply = reply; }
}

/// <summary>
/// The request queue, its requests' steps, and the loading spinner's time-out.
/// </summary>
public class NetworkTests
{
	static Receiver receiver() { return new GameObject("receiver").AddComponent<Receiver>(); }

	// Replies come from a file, so each case gets the reply it needs.
	static void reply(string text)
	{
		string path = Path.Combine(Path.GetTempPath(), "showroom-reply.txt");
		File.WriteAllText(path, text);
		// A null text still writes an empty file, but the URL then points at a path that does not
		// exist, so the download fails. This is how the error case is produced.
		Constant.mHttpUrl = text == null ? "file:///nothing/here" : "file://" + path;
	}

	static bool settle(HttpRequest request)
	{
		bool done = false;
		// The assignment inside the lambda keeps the last result, so settle returns false if the
		// frame limit ran out before the request finished.
		Scene.until(() => done = request.receiveMessage());
		return done;
	}

	[Fact]
	public void TheQueueHandsOutTheOldestAndRemovesByRequest()
	{
		HttpQueue queue = new HttpQueue();
		HttpRequest a = new HttpRequest("a", null, "receive", "m"), b = new HttpRequest("b", null, "receive", "m"), c = new HttpRequest("c", null, "receive", "m");
		queue.addHttpQueue(a);
		queue.addHttpQueue(b);
		queue.addHttpQueue(c);
		// The queue is first in, first out: a was added first, so it is handed out first.
		Assert.Same(a, queue.getHttpQueue());
		queue.removeHttpQueue();
		Assert.Same(b, queue.getHttpQueue());
		queue.removeRequest(b);
		// A second removal of a request no longer in the queue must leave c untouched.
		queue.removeRequest(b);
		Assert.Same(c, queue.getHttpQueue());
		queue.removeHttpQueue();
		// Removing from an already empty queue must not throw, and getHttpQueue then returns null.
		queue.removeHttpQueue();
		Assert.Null(queue.getHttpQueue());
	}

	[Fact]
	public void ARequestIsKeptUntilSentThenDeliversItsReplyAndIsDropped()
	{
		Scene.start();
		Receiver r = receiver();
		reply("true");
		HttpRequest request = new HttpRequest("{}", r.gameObject, "receive", Constant.mMethod);
		// Before sendMessage the request is not finished, so the queue would keep it.
		Assert.False(request.receiveMessage());
		request.sendMessage();
		Scene.until(() => { request.receiveMessage(); return r.mReply != null; });
		Assert.Equal("true", r.mReply);
		// Once the reply has been delivered, receiveMessage reports true, which marks the request
		// as one to drop.
		Assert.True(request.receiveMessage());

		// A request with a null body is not sent: 0.2 seconds later it has still not finished.
		HttpRequest unsent = new HttpRequest(null, r.gameObject, "receive", Constant.mMethod);
		unsent.sendMessage();
		Scene.device("wait 0.2");
		Assert.False(unsent.receiveMessage());
	}

	[Fact]
	public void EmptyRepliesAndStoppedRequestsAreNotDeliveredAndErrorsAreLoggedAndDelivered()
	{
		Scene.start();
		Receiver r = receiver();
		reply(string.Empty);
		HttpRequest empty = new HttpRequest("{}", r.gameObject, "receive", Constant.mMethod);
		empty.sendMessage();
		// An empty reply still finishes the request, but nothing is passed to the receiver.
		Assert.True(settle(empty));
		Assert.Null(r.mReply);

		reply(null);
		HttpRequest failing = new HttpRequest("{}", r.gameObject, "receive", Constant.mMethod);
		failing.sendMessage();
		Assert.True(settle(failing));
		// A failed download logs exactly one error, and the same text is delivered to the receiver
		// as its reply.
		Assert.Single(Debug.errors);
		Assert.Equal(Debug.errors[0], r.mReply);

		r.mReply = null;
		HttpRequest stopped = new HttpRequest("{}", r.gameObject, "receive", Constant.mMethod);
		// When mIfStop is set before sending, the request counts as finished straight away and its
		// reply is never delivered.
		stopped.mIfStop = true;
		stopped.sendMessage();
		Assert.True(stopped.receiveMessage());
		Assert.Null(r.mReply);
	}

	[Fact]
	public void TheControllerSendsQueuedRequestsAndStopAllDropsThePending()
	{
		Scene.start();
		Receiver r = receiver();
		reply("queued");
		Controller.getInstance().addRequest(new HttpRequest("{}", r.gameObject, "receive", Constant.mMethod));
		// addRequest only queues the request; the Controller sends it over the frames that
		// Scene.until runs.
		Scene.until(() => r.mReply != null);
		Assert.Equal("queued", r.mReply);

		r.mReply = null;
		Controller.getInstance().addRequest(new HttpRequest("{}", r.gameObject, "receive", Constant.mMethod));
		// Stopping straight after queueing drops the request before it is sent. The 0.5-second
		// wait gives a reply time to arrive if it had not been dropped.
		Controller.getInstance().stopAllRequest();
		Scene.device("wait 0.5");
		Assert.Null(r.mReply);
	}

	[Fact]
	public void TheSpinnerTurnsBlocksInputAndTimesOutAfterFifteenSeconds()
	{
		Scene.start();
		LoadingControl.getInstance().addHttpLoading(MainUI.getInstance().gameObject, Vector3.zero);
		Scene.device("wait 0.1");
		// The rotating gear is the UISprite child of the spinner object.
		Transform gear = Scene.find("_rorateLoadingUI").transform.FindChild("UISprite");
		float angle = gear.eulerAngles.z;
		Scene.device("wait 0.05");
		// The angle changing within 0.05 seconds shows the gear is turning.
		Assert.NotEqual(angle, gear.eulerAngles.z);
		// While the spinner is up, taps do not reach the share button.
		Assert.Contains("input is off", Scene.printed("tap ShareBtn"));

		// Elapsed time is 0.1 + 0.05 + 14.7 = 14.85 seconds, still under fifteen, so the spinner
		// is still shown. The next 0.2 seconds brings it to 15.05, past the time-out.
		Scene.device("wait 14.7");
		Assert.NotNull(Scene.find("_rorateLoadingUI"));
		Scene.device("wait 0.2");
		Assert.Null(Scene.find("_rorateLoadingUI"));
		Assert.Empty(Debug.errors);
		// The time-out turns touch input back on, so the share tap now opens the menu.
		Assert.True(UICamera.mainCamera.GetComponent<UICamera>().useTouch);
		Assert.Contains("share: menu", Scene.printed("tap ShareBtn"));
	}
}
