/*
 * Lays out child items in a row or column under an EgoWrapView and recycles them as the view
 * moves. At start the children are collected, sorted and placed itemSize apart. WrapContent then
 * moves any item that drifts more than half the strip length from the view's centre to the
 * opposite end. onInitializeItem is told the item's slot and its position-based index whenever it
 * is placed or moved. Each clip move on the view calls WrapContent again.
 */
using UnityEngine;
using System.Collections.Generic;

public class EgoWrapContent : BaseObject
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public float itemSize = 1f;
	public bool cullContent = true;
	public bool hideInactive = false;
	public bool isHorizontal = false;

	public OnInitializeItem onInitializeItem;

	protected Transform mTrans;
	protected EgoWrapView mWrapView;
	/// <summary>
	/// While true, WrapContent also reports items that did not move, so the first pass fills every
	/// item.
	/// </summary>
	protected bool mFirstTime = true;
	protected List<Transform> mChildren = new List<Transform>();

	private Vector3[] worldCorners
	{
		get
		{
			if(mWrapView != null)
			{
				return mWrapView.WorldCorners;
			}
			return null;
		}
	}

	protected override void OnStart()
	{
		base.OnStart();

		// Children are sorted and placed before the first wrap. mFirstTime is cleared only after
		// that wrap so it can report every item.
		SortBasedOnWrapViewMovement();
		WrapContent();

		if(mWrapView != null)
		{
			mWrapView.onClipMove += OnMove;
		}

		mFirstTime = false;
	}

	protected virtual void OnMove(EgoWrapView view)
	{
		WrapContent();
	}

	[ContextMenu("Sort Based on Warp View")]
	public virtual void SortBasedOnWrapViewMovement()
	{
		// Without an EgoWrapView parent, the child list is left unchanged and nothing is placed.
		if(!CacheWrapView())
		{
			return;
		}

		mChildren.Clear();
		for(int ic = 0; ic < mTrans.childCount; ++ic)
		{
			Transform t = mTrans.GetChild(ic);
			// With hideInactive set, inactive children are skipped. Items deactivated by culling
			// are therefore dropped from a later re-sort.
			if(hideInactive == false || t.gameObject.activeInHierarchy)
			{
				mChildren.Add(t);
			}
		}

		if(isHorizontal)
		{
			mChildren.Sort(EgoGrid.SortHorizontal);
		}
		else
		{
			mChildren.Sort(EgoGrid.SortVertical);
		}

		ResetChildPositions();
	}

	[ContextMenu("Sort Alphabetically")]
	public virtual void SortAlphabetically()
	{
		if(!CacheWrapView())
		{
			return;
		}

		mChildren.Clear();
		for(int ic = 0; ic < mTrans.childCount; ++ic)
		{
			Transform t = mTrans.GetChild(ic);
			if(hideInactive == false || t.gameObject.activeInHierarchy)
			{
				mChildren.Add(t);
			}
		}

		mChildren.Sort(EgoGrid.SortByName);
		ResetChildPositions();
	}

	protected bool CacheWrapView()
	{
		mTrans = transform;
		mWrapView = EgoTool.FindInParents<EgoWrapView>(gameObject);
		
		if(mWrapView == null)
		{
			return false;
		}

		return true;
	}

	protected virtual void ResetChildPositions()
	{
		for(int ic = 0, imax = mChildren.Count; ic < imax; ++ic)
		{
			Transform t = mChildren[ic];
			// Example with itemSize 1: three vertical items sit at y 0, -1, -2, and horizontal
			// ones at x 0, 1, 2.
			t.localPosition = isHorizontal ? new Vector3(ic * itemSize, 0f, 0f) : new Vector3(0f, -ic * itemSize, 0f);
			UpdateItem(t, ic);
		}
	}

	[ContextMenu("UpdateContent")]
	public virtual void WrapContent()
	{
		// Half the strip length. Example: six items of size 1 give extents 3 and a wrap jump of 6.
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = worldCorners;
		if(corners == null)
		{
			return;
		}

		// Corners come back from the view in world space and are converted to this transform's
		// local space. The array is rebuilt on every read, so overwriting it here carries no state
		// over.
		for(int j = 0; j < 4; ++j)
		{
			Vector3 w = corners[j];
			w = mTrans.InverseTransformPoint(w);
			corners[j] = w;
		}

		// Midpoint of opposite corners is the view's centre in local space.
		Vector3 c = Vector3.Lerp(corners[0], corners[2], 0.5f);
		float totalExtents = extents * 2f;

		if(isHorizontal)
		{
			float min = corners[0].x - itemSize;
			float max = corners[2].x + itemSize;

			for(int ic = 0, imax = mChildren.Count; ic < imax; ++ic)
			{
				Transform t = mChildren[ic];
				Vector3 loc = t.localPosition;
				float distance = loc.x - c.x;

				// An item more than extents behind the centre jumps forward by the whole strip
				// length. Example: extents 3, centre 0, item at x -3.5 moves to 2.5.
				if(distance < -extents)
				{
					Vector3 pos = t.localPosition;
					pos.x += totalExtents;
					distance = pos.x - c.x;
					t.localPosition = pos;
					UpdateItem(t, ic);
				}
				else if(distance > extents)
				{
					Vector3 pos = t.localPosition;
					pos.x -= totalExtents;
					distance = pos.x - c.x;
					t.localPosition = pos;
					UpdateItem(t, ic);
				}
				else if(mFirstTime)
				{
					UpdateItem(t, ic);
				}

				// The distance is shifted by the view's clip offset and this transform's local x,
				// then compared with the view's edges widened by one item on each side. Items
				// outside that range are deactivated.
				if(cullContent)
				{
					distance += mWrapView.ClipOffset.x - mTrans.localPosition.x;
					t.gameObject.SetActive(distance > min && distance < max);
				}
			}
		}
		else
		{			
			float min = corners[0].y - itemSize;
			float max = corners[2].y + itemSize;

			for(int ic = 0, imax = mChildren.Count; ic < imax; ++ic)
			{
				Transform t = mChildren[ic];
				Vector3 loc = t.localPosition;
				float distance = loc.y - c.y;

				// The same as horizontal on y. Example: extents 3, centre 0, an item at y -3.5
				// jumps to 2.5.
				if(distance < -extents)
				{
					Vector3 pos = t.localPosition;
					pos.y += totalExtents;
					distance = pos.y - c.y;
					t.localPosition = pos;
					UpdateItem(t, ic);
				}
				else if(distance > extents)
				{
					Vector3 pos = t.localPosition;
					pos.y -= totalExtents;
					distance = pos.y - c.y;
					t.localPosition = pos;
					UpdateItem(t, ic);
				}
				else if(mFirstTime)
				{
					UpdateItem(t, ic);
				}

				if(cullContent)
				{
					// Deactivates items whose shifted distance falls outside the view's bottom and
					// top edges widened by one item.
					distance += mWrapView.ClipOffset.y - mTrans.localPosition.y;
					t.gameObject.SetActive(distance > min && distance < max);
				}
			}
		}
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if(onInitializeItem != null)
		{
			// The real index is the position divided by itemSize and rounded. In the initial
			// vertical layout this is 0, -1, -2…, while index stays the item's slot in the sorted
			// list.
			int realIndex = isHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(item.localPosition.y / itemSize);
			onInitializeItem(item.gameObject, index, realIndex);
		}
	}
}
