/*
 * Loads assets synchronously from Resources or asynchronously by URL in a coroutine, reporting
 * downloads to a LoadEvent and optionally storing them in a caller's dictionary. The component
 * registers itself as the static instance in Awake, so getInstance yields null before that or
 * after release.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 功能描述： 资源加载器
/// </summary>
public class LoadRes : MonoBehaviour{
	private static LoadRes mLoadRes = null;
	private static object mLock = new object();

	void Awake(){
		mLoadRes = this;
	}

	public static LoadRes getInstance(){
		return mLoadRes;
	}

	/// <summary>
	/// Loads the file in resources.
	/// </summary>
	/// <returns>The loaded object.</returns>
	/// <param name="_filePath">_file path.</param>
	public UnityEngine.Object load(string _filePath){
		return Resources.Load(_filePath);
	}

	/// <summary>
	/// Loads the file of the given type in resources.
	/// </summary>
	/// <returns>The loaded object.</returns>
	/// <param name="_filePath">_file path.</param>
	public UnityEngine.Object load(string _filePath, Type _type){
		return Resources.Load(_filePath,_type);
	}

	public void loadWWW(Dictionary<string, UnityEngine.Object> _resourceDic, string _name, LoadEvent _event){
		StartCoroutine(getInstance().downLoad(_resourceDic, _name, _event));
	}

	public IEnumerator downLoad(Dictionary<string, UnityEngine.Object> _resourceDic, string _name, LoadEvent _event){
		lock (mLock) {
			// The same _name forms the URL suffix, the dictionary key and the id passed to the
			// callback.
			WWW www = new WWW (Constant.mSourceFilePath + _name);
		
			yield return www;
		
			if (www.error != null) {
				// This cached-bundle error reaches the callback as a success with a null object;
				// other errors are only logged, with no callback.
				if (www.error.Equals ("Cannot load cached AssetBundle. A file of the same name is already loaded from another AssetBundle.")) {
					if (_event != null) {
						_event.loadSuccess (null, _name);
					}
				} else {
					Tools.LogError ("下载链接错误:" + www.error + " : " + Constant.mSourceFilePath + _name);
				}
			} else {
				UnityEngine.Object _obj = null;

				// Names with a lower- or upper-case jpg/png extension are read as textures; all
				// others are read as bundles whose main asset is kept before Unload(false).
				if (_name.Contains (".jpg") || _name.Contains (".png") || _name.Contains (".PNG") || _name.Contains (".JPG")) {
					_obj = www.texture;
				} else {
					_obj = www.assetBundle.mainAsset;
					www.assetBundle.Unload (false);
				}
				System.GC.Collect ();
				if (_obj != null && _resourceDic != null && !_resourceDic.ContainsKey (_name)) {
					_resourceDic.Add (_name, _obj);
				}

				if (_event != null) {
					_event.loadSuccess (_obj, _name);
				}
			}
		}
	}

	public void release(){
		mLoadRes = null;
	}

}
