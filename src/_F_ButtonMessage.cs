/*
 * UIButtonMessage variant that sends its integer functionType, falling back to its own GameObject
 * when no target is set.
 */
using UnityEngine;

public class _F_ButtonMessage : UIButtonMessage
{
	public int functionType;
	
	protected override void Send() 
	{
		/** 是否有方法名 */
		if (string.IsNullOrEmpty(functionName)) return;
		
		/** 绑定目标对象 */
		if ( target == null )
			target = gameObject;
		
		/** 执行回调函数  并传递参数*/
		target.SendMessage(functionName, functionType, SendMessageOptions.DontRequireReceiver);
	}

}
