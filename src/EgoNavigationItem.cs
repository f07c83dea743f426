/*
 * Lets each navigable element register itself in a static list while enabled and find its
 * neighbour in each direction. A direction first uses the linked item if that item is active.
 * Otherwise the constraint decides whether a geometric search over enabled items of the same group
 * may pick the nearest one. Moves pass the result to EgoNavigationControl.SetHover, which ignores
 * null. Disabling an item removes it from the list and drops its hover.
 */
using UnityEngine;
using Prinebex;
using System.Collections.Generic;

public class EgoNavigationItem : BaseObject {
	public delegate void NavigationChanged ();

	public static BetterList<EgoNavigationItem> list = new BetterList<EgoNavigationItem> ();
	
	public int group;
	
	public enum Constraint {
		/** 没有限制 */
		None,
		/** 纵向 */
		Vertical,
		/** 横向 */
		Horizontal,
		/** 明确指定 */
		Explicit
	}
	
	public Constraint constraint = Constraint.Explicit;
	
	public EgoNavigationItem left;
	public EgoNavigationItem right;
	public EgoNavigationItem up;
	public EgoNavigationItem down;

	/**
	 * NavigationChanged事件表示NavigationItem的当前选中状态改变
	 * 选中或者没选中
	 * NavigationControl.OnNavigationChanged事件表示列表选中状态的改动
	 */
	/** 点击状态改变 */
	public event NavigationChanged OnNavigationChanged;
	
	internal void HoverStateChanged(){
		if(OnNavigationChanged != null){
			OnNavigationChanged();
		}
	}
	
	internal void MoveLeft(){
		EgoNavigationControl.SetHover(GetLeft());
	}

	internal void MoveRight(){
		EgoNavigationControl.SetHover(GetRight());
	}

	internal void MoveUp(){
		EgoNavigationControl.SetHover(GetUp());
	}

	internal void MoveDown(){
		EgoNavigationControl.SetHover(GetDown());
	}
	
	internal void Move (EgoDirection dir)
	{
		switch(dir){
		case EgoDirection.left: MoveLeft(); break;
		case EgoDirection.right: MoveRight(); break;
		case EgoDirection.up: MoveUp(); break;
		case EgoDirection.down: MoveDown(); break;
		}
	}

	private static bool IsActive(EgoNavigationItem item){
		if(item != null && item.isActiveAndEnabled){
			return true;
		}
		return false;
	}

	public EgoNavigationItem GetLeft(){
		if(IsActive(left)){
			return left;
		}else{
			// Explicit allows only linked neighbours. Vertical forbids searching sideways,
			// Horizontal forbids searching up or down, and None searches in every direction.
			if(constraint == Constraint.Vertical || constraint == Constraint.Explicit){
				return null;
			}
		}
		
		// Weights 1 and 2 double the vertical offset, so a sideways search prefers items on the
		// same row.
		return Get(Vector3.left, 1f, 2f);
	}
	
	public EgoNavigationItem GetRight(){
		if(IsActive(right)){
			return right;
		}else{
			if(constraint == Constraint.Vertical || constraint == Constraint.Explicit){
				return null;
			}
		}
		
		return Get(Vector3.right, 1f, 2f);
	}
	
	public EgoNavigationItem GetUp(){
		if(IsActive(up)){
			return up;
		}else{
			if(constraint == Constraint.Horizontal || constraint == Constraint.Explicit){
				return null;
			}
		}
		
		return Get(Vector3.up, 2f, 1f);
	}
	
	public EgoNavigationItem GetDown(){
		if(IsActive(down)){
			return down;
		}else{
			if(constraint == Constraint.Horizontal || constraint == Constraint.Explicit){
				return null;
			}
		}
		
		return Get(Vector3.down, 2f, 1f);
	}
	
	public EgoNavigationItem Get(Vector3 myDir, float x = 1f, float y = 1f){
		Transform trans = this.transform;
		// The direction is turned into world space for the angle test, while the distances below
		// are weighed in local space.
		myDir = trans.TransformDirection(myDir);

		Vector3 myPos = GetCenter(this.gameObject);
		float minDist = float.MaxValue;
		EgoNavigationItem ret = null;

		BetterList<EgoNavigationItem> tempList = GetList (group);
		for(int i = 0; i < tempList.size; ++i){
			if(tempList[i] == this){
				continue;
			}
			// Explicit items can be reached only through links, never by searching.
			if(tempList[i].constraint == Constraint.Explicit){
				continue;
			}
			Vector3 dir = GetCenter(tempList[i].gameObject) - myPos;
			// 0.707 is about cos 45 degrees, so only items within roughly 45 degrees of the
			// direction qualify.
			if (Vector3.Dot(myDir, dir.normalized) < 0.707f) continue;

			dir = trans.InverseTransformDirection(dir);
			dir.x *= x;
			dir.y *= y;
			// Example, leftward search with an unrotated transform: local offsets (-3, 1) and (-2,
			// 2) pass the angle test and become (-3, 2) and (-2, 4). Their squared lengths are 13
			// and 20, so the first wins; on equal distances the later item wins.
			float ds = dir.sqrMagnitude;
			if (ds > minDist) continue;
			ret = tempList[i];
			minDist = ds;
		}
		// GetList returns the shared static buffer, and clearing it here leaves no references
		// behind.
		tempList.Clear();
		return ret;
	}
	
	protected static Vector3 GetCenter (GameObject go)
	{
		return go.transform.position;
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable ();
		
		list.Add (this);
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		
		list.Remove(this);
		
		// Call on OnDisable, ensure hover item can't distabled.
		if(IsHover){
			EgoNavigationControl.ExitItem(this);
		}
	}

	static BetterList<EgoNavigationItem> tempList = new BetterList<EgoNavigationItem> ();

	static BetterList<EgoNavigationItem> GetList(int group){
		// Rebuilt on every call from the enabled items, keeping their list order.
		tempList.Clear ();
		 
		for (int i = 0; i < list.size; i++) {
			EgoNavigationItem item = list [i];

			if (item.group == group) {
				tempList.Add (item);
			}
		}

		return tempList;
	}
	
	/** 是否是当前选中 */
	public bool IsHover {
		get {
			return EgoNavigationControl.IsHover(this);
		}
	}
}
