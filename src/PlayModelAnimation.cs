/*
 * Makes one button per animation clip of a model and plays the pressed clip, alternating forward
 * and reversed playback. initInfo must run first to record the model and clip names; the buttons
 * call btnFunction by name with their index, and autoplay calls it for clip 0.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 功能描述： 播放模型的动画
/// </summary>
public class PlayModelAnimation: MonoBehaviour {

	/// <summary>
	/// 动画名称的列表
	/// </summary>
	private ArrayList mAnimationNames;
	private GameObject mObj;
	/// <summary>
	/// One flag for all clips: true makes the next accepted press play backwards from the clip's
	/// end.
	/// </summary>
	private bool mIfReturn;

	public void initInfo(GameObject _Aniobj) {
		foreach(Transform tr in _Aniobj.transform) {
			Debug.LogError(tr.gameObject.name);
		}
		mObj = _Aniobj;
		if(mObj != null && mObj.animation != null) {
			mAnimationNames = new ArrayList();
			foreach(AnimationState state in mObj.animation) {
				mAnimationNames.Add(state.name);
			}

			int _length = mAnimationNames.Count;
			for(int i = 0; i<_length; i++) {
				GameObject _gameObj = _F_Button. imageButton(gameObject, "btn_"+i, ResourceCache.getInstance().atlas("Image/pic_ui_group"), "btn_ani", gameObject, "btnFunction", i);
				// Buttons stack upward in 60-unit steps, e.g. i=2 sits at y=-120.
				_gameObj.transform.localPosition = new Vector3(390, -240 + 60 * i, 0);
				_gameObj.transform.localScale = new Vector3(_gameObj.transform.localScale.x / Constant.getWHScale(), _gameObj.transform.localScale.y, _gameObj.transform.localScale.z);		
			}
		}

		if(Constant.mIF_AUTOPLAY && mAnimationNames != null && mAnimationNames.Count > 0) {
			btnFunction(0);
		}
	}

	void btnFunction(int _i) {
		if(mObj != null) {
			// Presses during playback are ignored and leave the direction unchanged.
			if(mObj.animation.isPlaying) {
				return;
			}
			if(mIfReturn){
				mObj.animation[mAnimationNames[_i].ToString()].time = mObj.animation[mAnimationNames[_i].ToString()].clip.length;
				mObj.animation[mAnimationNames[_i].ToString()].speed = -1;
				mIfReturn = false;
			}else{
				mObj.animation[mAnimationNames[_i].ToString()].speed = 1;
				mIfReturn = true;
			}
			mObj.animation.Play(mAnimationNames[_i].ToString());
		}
	}

	public void release() {
		if(mAnimationNames != null) {
			mAnimationNames.Clear();
			mAnimationNames = null;
		}
		mObj = null;
	}
}
