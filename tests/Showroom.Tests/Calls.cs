using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Records the messages that a factory's button, tween or fade sends it.
/// </summary>
public class Calls : MonoBehaviour
{
	public List<string> mCalls = new List<string>();

	void hit(int i) { mCalls.Add("hit " + i); }
	void done() { mCalls.Add("done"); }
	void onExit() { mCalls.Add("onExit"); }
	void onEnter() { mCalls.Add("onEnter"); }

	public static Calls make(string name) { return new GameObject(name).AddComponent<Calls>(); }
}
