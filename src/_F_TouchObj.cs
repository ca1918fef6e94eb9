/*
 * Creates an empty named child whose box collider has the given center and size, making a touch
 * region.
 */
using UnityEngine;

public class _F_TouchObj : MonoBehaviour {

	public static GameObject init( GameObject _parent, Vector3 _position, Vector3 _rect, string _name )
	{
		GameObject _group = NGUITools.AddChild( _parent );
		_group.name = _name;
		
		BoxCollider _collider = NGUITools.AddWidgetCollider( _group );
		_collider.center = _position;
		_collider.size = _rect;
		return _group;
	}
}
