using UnityEngine;

/// <summary>
/// Builds a soft-clipped scrolling panel that holds a UIGrid. _gridEvent fills the grid.
/// </summary>
public class _F_Grid  {
	
	///<summary>
	///网格列表 + gameobject
	///</summary>
	///<param name="parent">父对像</param>
	///<param name="arrangement">横向，竖向</param>
	///<param name="panelRang">裁减矩形(x, y, width, height)</param>
	///<param name="softness">柔边(x,y)</param>
	///<param name="cell">单元格尺寸(width, height)</param>
	///<param name="_gridEvent">事件</param>
	public static GameObject gridWithObjects( GameObject parent, UIGrid.Arrangement arrangement, Vector4 panelRang, Vector2 softness, Vector2 cell, _F_GridEvent _gridEvent )
	{
		UIPanel panel = _F_Widget.addChild<UIPanel>(parent);
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		// Only the clip width is stretched. For example, width 800 with a scale of 1.2 becomes
		// 960.
		panelRang.z *= Constant.getWHScale(); // 宽度拉伸
		panel.clipRange = panelRang;
		panel.depth = 1;
		
		GameObject go = panel.gameObject;
		go.name = "ScrollPanel";
		
		UIScrollView scroll = go.AddComponent<UIScrollView>();
		scroll.momentumAmount = 5f;
		
		// Any other arrangement leaves the scroll view's default scale and movement.
		if( arrangement == UIGrid.Arrangement.Horizontal )
		{
			scroll.scale = new Vector3( 1.0f, 0.0f, 0.0f );				// 横屏
			scroll.movement = UIScrollView.Movement.Horizontal;
		}
		else if( arrangement == UIGrid.Arrangement.Vertical )
		{
			scroll.scale = new Vector3( 0.0f, 1.0f, 0.0f );				// 竖屏
			scroll.movement = UIScrollView.Movement.Vertical;
		}
		
		
		UIGrid grid = NGUITools.AddChild<UIGrid>( go );					//建立grid
		grid.cellWidth = cell.x;
		grid.cellHeight = cell.y;
		grid.arrangement = arrangement;									
		
		GameObject gridLayout = grid.gameObject;
		
		// Items are added before repositionNow, so the grid lays them all out on its next update.
		_gridEvent.addItems( gridLayout );
		grid.repositionNow = true;
		
		return gridLayout;
	}
	
}
