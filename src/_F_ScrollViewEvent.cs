using UnityEngine;

/// <summary>
/// Fills the grid that _F_ScrollView.gridWithObjects builds.
/// </summary>
public interface _F_ScrollViewEvent
{
	void addItems( GameObject grid );
}
