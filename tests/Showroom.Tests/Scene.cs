using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the scene as the start does and drives it through the console device.
/// </summary>
static class Scene
{
	public static void start(params string[] args)
	{
		Player.reset();
		Application.platform = RuntimePlatform.WindowsPlayer;
		Debug.errors.Clear();
		Program.buildScene(args);
		Player.runFrame();
	}

	public static void device(params string[] commands)
	{
		foreach (string c in commands) Player.command(c);
	}

	public static void openProduct(int index, params string[] args)
	{
		start(args);
		device("tap ClickBtn", "wait 2.1", "tap " + index + "_box", "wait 2.1");
	}

	/// <summary>
	/// A part with a two-by-two mesh and a renderer, under the parent.
	/// </summary>
	public static GameObject meshPart(string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-1, 0, -1), new Vector3(1, 2, 1) } };
		go.AddComponent<MeshRenderer>();
		return go;
	}

	public static GameObject find(string name) { return GameObject.Find(name); }

	public static string label(string name) { return find(name).GetComponentInChildren<UILabel>().text; }

	public static GameObject model() { return Controller.getInstance().mTargetModel; }

	/// <summary>
	/// What the device printed while the commands ran.
	/// </summary>
	public static string printed(params string[] commands) { return printed(() => device(commands)); }

	public static string printed(Action run)
	{
		TextWriter before = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { run(); }
		finally { Console.SetOut(before); }
		return output.ToString();
	}

	/// <summary>
	/// Runs frames, in real time, until the condition holds or five seconds have passed.
	/// </summary>
	public static void until(Func<bool> condition)
	{
		for (int i = 0; i < 500 && !condition(); i++)
		{
			Player.runFrame();
			Thread.Sleep(10);
		}
	}

	/// <summary>
	/// The stand-in message server, started once on a free port.
	/// </summary>
	public static string messageServer()
	{
		if (sServerUrl == null)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
			probe.Stop();
			new Thread(() => MessageServer.Main(new[] { port })) { IsBackground = true }.Start();
			sServerUrl = "http://127.0.0.1:" + port + "/";
			Thread.Sleep(300);
		}
		return sServerUrl;
	}

	static string sServerUrl;
}
