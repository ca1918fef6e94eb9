/*
 * Keeps one lazily created dictionary of loaded assets keyed by name, so repeated requests return
 * the cached object. Synchronous misses load through LoadRes and are stored only when non-null;
 * loadWWW answers hits at once through the callback and otherwise passes the dictionary to the
 * LoadRes coroutine, which adds the result. Removals drop entries and then ask the engine to
 * unload unused assets.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 功能描述： 资源缓存器
/// </summary>
public class ResourceCache {
	/// <summary>
	/// Written both here and by the LoadRes download coroutine, which receives this dictionary by
	/// reference.
	/// </summary>
	public Dictionary<string, UnityEngine.Object> mResourceDic;

	private ResourceCache() {
		mResourceDic = new Dictionary<string, UnityEngine.Object>();
	}

	private static ResourceCache mResourceCache = null;
	private static object mLock = new object();

	private static void syncInit() {
		lock (mLock) {
			if (mResourceCache == null) {
				mResourceCache = new ResourceCache ();
			}
		}
	}

	public static ResourceCache getInstance() {
		if (mResourceCache == null) {
			syncInit ();
		}
		return mResourceCache;
	}

	/// <summary>
	/// Clears the static reference, so the next getInstance builds a new, empty cache.
	/// </summary>
	public void release(){
		mResourceCache = null;
		if (mResourceDic != null) {
			mResourceDic.Clear ();
			mResourceDic = null;
		} 
	}

	public void removeWithKeyResourceCache (string name) {
		if (mResourceDic.ContainsKey (name)) {
			mResourceDic.Remove (name);
			Resources.UnloadUnusedAssets();
			System.GC.Collect ();
		}
	}
	
	public void removeAllResourceCache () {
		mResourceDic.Clear();
		Resources.UnloadUnusedAssets();
		System.GC.Collect ();
	}

	/// <summary>
	/// 加载信息（默认会加入到资源缓存里，如果不想加入资源缓存，需要使用方自己调用Resources.Load）
	/// </summary>
	/// <param name="_key">_key：资源名字.</param>
	public UnityEngine.Object load (string _key) {
		if (mResourceDic.ContainsKey (_key)) {
			return mResourceDic [_key];
		} else {
			UnityEngine.Object _object = LoadRes.getInstance().load (_key);
			if (_object != null) {
				mResourceDic.Add (_key, _object);
				return _object;
			}
			return null;
		}
	}
	
	public UnityEngine.Object load (string _key, Type _type) {
		// _type is not part of the key, so an entry stored by either overload is returned here
		// whatever type was asked for.
		if (mResourceDic.ContainsKey (_key)) {
			return mResourceDic [_key];
		} else {
			UnityEngine.Object _object = LoadRes.getInstance().load (_key, _type);
			if (_object != null) {
				mResourceDic.Add (_key, _object);
				return _object;
			}
			return null;
		}
	}
	
	public string readJson (string _name) {
		TextAsset _textAsset = load (_name) as TextAsset;
		return _textAsset.text;
	}

	public UIAtlas atlas(string _name){
		GameObject _go = load(_name, typeof(GameObject)) as GameObject;
		return _go.GetComponent<UIAtlas>();
	}

	public void loadWWW(string _name, LoadEvent _event){
		// Hits call back before this returns; misses call back later, or never if the download
		// fails.
		if(mResourceDic.ContainsKey(_name)) {
			if(_event != null) {
				UnityEngine.Object _obj = mResourceDic[_name];
				_event.loadSuccess(_obj, _name);
			}
		} else {
			LoadRes.getInstance().loadWWW(mResourceDic, _name, _event);
		}
	}

	public void readToStringWWW(string _name, LoadEvent _event){
		loadWWW(_name, _event);
	}

	public void atlasWWW(string _name, LoadEvent _event){
		loadWWW(_name, _event);
	}
}
