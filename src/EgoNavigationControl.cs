/**
 * 控制系统导航
 * 游戏中所有可响应的导航项都得登记下来
 * 用户通过点击和按键来改变这些响应来，使得选择导航的UI变化
 * */
using UnityEngine;

public class EgoNavigationControl {
	public delegate void NavigationChanged();
	
	/// <summary>
	/// Raised whenever the hovered item changes or is cleared. A SetHover that replaces one item
	/// with another raises it twice, once from CleanHover and once for the new item.
	/// </summary>
	public static NavigationChanged OnNavigationChanged;
	
	private static EgoNavigationItem currentHoverItem;
	
	/** 设置物体状态被选中 */
	public static void SetHover(EgoNavigationItem item){
		if(item == null){
			return;
		}
		
		// Hovering the current item again is a no-op, so no events fire.
		if(IsHover(item)){ // item is hover
			return;
		}
		
		CleanHover();
		
		currentHoverItem = item;
		
		HoverItemChanged(item);
	}
	
	public static void CleanHover(){
		EgoNavigationItem last = currentHoverItem;
		currentHoverItem = null;
		// The previous item is told before the new one is set. With nothing hovered, this still
		// raises OnNavigationChanged.
		HoverItemChanged(last);
	}
	
	/** 控制物体向左移动 */
	public static void MoveLeft(){
		if(currentHoverItem != null){
			currentHoverItem.MoveLeft();
		}
	}
	
	/** 控制物体向右移动 */
	public static void MoveRight(){
		if(currentHoverItem != null){
			currentHoverItem.MoveRight();
		}
	}

	/** 控制物体向上移动 */
	public static void MoveUp(){
		if(currentHoverItem != null){
			currentHoverItem.MoveUp();
		}
	}

	/** 控制物体向下移动 */
	public static void MoveDown(){
		if(currentHoverItem != null){
			currentHoverItem.MoveDown();
		}
	}
	
	public static void Move (bool left, bool right, bool up, bool down){
		// Only the first true flag counts, in the order left, right, up, down.
		if(left){
			MoveLeft();
		}else if(right){
			MoveRight();
		}else if(up){
			MoveUp();
		}else if(down){
			MoveDown();
		}
	}
	
	public static void Move (EgoDirection dir)
	{
		if(currentHoverItem != null){
			currentHoverItem.Move(dir);
		}
	}
	
	#region OTHER
	private static void HoverItemChanged(EgoNavigationItem item){
		if(item != null){item.HoverStateChanged();}
		NotifityNavigationChanged();
	}

	/**
	 * item是当前退出导航的
	 * 如果item是当前选中的，则release一个事件
	 * */
	public static void ExitItem (EgoNavigationItem item)
	{
		// Unlike CleanHover, this does not raise the exiting item's own OnNavigationChanged; only
		// the control-wide event fires.
		if(IsHover(item)){
			currentHoverItem = null;
			NotifityNavigationChanged();
		}
	}

	private static void NotifityNavigationChanged(){
		if(OnNavigationChanged != null){
			OnNavigationChanged();
		}
	}
	
	public static bool IsHover(EgoNavigationItem item){
		if(item == null){
			return false;
		}
		
		return currentHoverItem == item;
	}
	
	public static T GetHoverItem<T> () where T : Object {
		if(currentHoverItem == null){
			return null;
		}
		// Returns null when nothing is hovered or the hovered item lacks that component.
		return currentHoverItem.GetComponent<T>();
	}
	
	/** 当前选中的组件 */
	public static EgoNavigationItem CurrentHoverItem {
		get {
			return currentHoverItem;
		}
	}
	#endregion
}
