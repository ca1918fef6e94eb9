/*
 * Overloads of addChild create a child through NGUITools.AddChild and attach a component T. Some
 * also set a z position, a name or the parent's layer. addChildWithPrefab instantiates a prefab
 * under the parent instead.
 */
using UnityEngine;

public class _F_Widget  {
	
	public static T addChild<T>( GameObject parent ) where T :MonoBehaviour
	{
		GameObject _temp = NGUITools.AddChild( parent );
		return _temp.AddComponent<T>();
	}
	
	public static T addChild<T>( GameObject parent, int z ) where T :MonoBehaviour
	{
		GameObject _temp = NGUITools.AddChild( parent );
		T _obj = _temp.AddComponent<T>();
		
		// Clamps z into 0..100: -5 becomes 0 and 250 becomes 100.
		if( z <= 0 ) z = 0;
		if( z >= 100) z = 100;
		
		// Also resets local x and y to 0.
		_obj.transform.localPosition = new Vector3( 0, 0, z );
		
		return _obj;
	}
	
	public static T addChild<T>( GameObject parent, int z, string name ) where T :MonoBehaviour
	{
		GameObject _temp = NGUITools.AddChild( parent );
		T _obj = _temp.AddComponent<T>();
		
		if( z <= 0 ) z = 0;
		if( z >= 100) z = 100;
		_obj.transform.localPosition = new Vector3( 0, 0, z );
		_temp.name = name;
		
		return _obj;
	}

	public static T addChild<T>( GameObject parent, string name ) where T :MonoBehaviour
	{
		GameObject _temp = NGUITools.AddChild( parent );
		T _obj = _temp.AddComponent<T>();

		_temp.name = name;
		// Only this overload copies the parent's layer.
		_temp.layer = parent.layer;

		return _obj;
	}
	
	///<summary>
	///参考NGUITools.addChind
	///</summary>
	public static GameObject addChildWithPrefab( GameObject _parent, GameObject _prefab, string name )
	{
		GameObject _temp = NGUITools.AddChild( _parent, _prefab );
		_temp.name = name;
		return _temp;
	}

}
