/*
 * Builds white colour tweens used as screen transitions, each naming a method to call on a
 * receiver object when it finishes. fadeOut and fadeIn add a new tween component to the given
 * object on every call, while fade reuses one tween on Controller's object.
 */
using UnityEngine;

//------------------------------------------------------------------------------
// <管理器名>
//  SwitchSceenUI
//
// <说明>
//  swtich场景
//
// <作成日>
//  2014.5.28
//------------------------------------------------------------------------------
public class SwitchSceenUI
{

    public static void fadeOut(GameObject _gameObject, GameObject eventRecive, string function,float duration)
    {

        TweenerColorScene tween = _gameObject.AddComponent<TweenerColorScene>();
        tween.eventReceiver = eventRecive;
        tween.callWhenFinished = function;
        tween.method = UITweener.Method.Linear;
        tween.from = new Color(1f, 1f, 1f, 0f);
        tween.to = Color.white;
        tween.duration = duration;
    }


    public static void fadeIn(GameObject _gameObject, GameObject eventRecive, string function, float duration)
    {

        TweenerColorScene tween = _gameObject.AddComponent<TweenerColorScene>(); 
        tween.eventReceiver = eventRecive;
        tween.callWhenFinished = function;
        tween.method = UITweener.Method.EaseIn;
        tween.from = Color.white;
        tween.to = new Color(1f, 1f, 1f, 0f);
        tween.duration = duration;
    }

    public static void fade(GameObject eventRecive, string function, float duration) {

        // The collider is added only when the UI camera object has none, so repeated fades keep
        // the first 960 by 640 box placed at depth -900.
        if (UICamera.mainCamera.gameObject.collider == null)
        {
            BoxCollider boxCollider = NGUITools.AddWidgetCollider(UICamera.mainCamera.gameObject);
            boxCollider.center = new Vector3(0, 0, -900);
            boxCollider.size = new Vector3(960, 640, 0);
        }
        //场景中的loading_layer存储着TweenColorScene组件；
        //用gameobject.getcomponet获取这个组件
		GameObject loadingLayer = Controller.getInstance().gameObject;
		TweenerColorScene tween = loadingLayer.GetComponent<TweenerColorScene>();
		// Reusing the existing component keeps a single transition tween on that object, and each
		// call overwrites its settings.
		if(tween == null) {
			tween = loadingLayer.AddComponent<TweenerColorScene>();
		}
		// PingPongOnce plays from transparent to opaque white and then back again.
		tween.style = UITweener.Style.PingPongOnce;
        tween.eventReceiver = eventRecive;
        tween.callWhenFinished = function;
		tween.method = UITweener.Method.EaseIn;
        tween.from = new Color(1f, 1f, 1f, 0f);
        tween.to = Color.white;
        tween.duration = duration;
    }
}
