using UnityEngine;

/// <summary>
/// Fills the grid that _F_Grid.gridWithObjects builds.
/// </summary>
public interface _F_GridEvent
{
	void addItems( GameObject grid );
}
