/*
 * Holds a draggable UI component that moves its transform by each drag delta, divided by a parent
 * zoom factor, and clamps the result to a local rectangle.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class GameUtilsClass
{
	#region UGUI有关的工具方法 和 实例容器类
	 public class DragUIController : MonoBehaviour, IDragHandler
		 {
			 public bool lockController = false;
			 /// <summary>
			 /// Values saved under the field name zoom still load into this field.
			 /// </summary>
			 [UnityEngine.Serialization.FormerlySerializedAs("zoom")] public float parentZoom = 1;
			 public Vector2 Delta { get; private set; }
			 public Vector3 Position { get { return transform.position; } }
			 public Vector2 min = new Vector2(-100, -100);
			 public Vector2 max= new Vector2(100, 100);
			 public virtual void OnDrag(PointerEventData eventData)
			{
				 if (lockController) return;
				 Vector3 pos = transform.localPosition;
				 Delta = eventData.delta;
				 // The drag delta is divided by parentZoom to get local units: a 20-unit drag with
				 // parentZoom 2 moves the object by 10.
				 pos += (Vector3)Delta / parentZoom;
				 // Each axis is clamped separately to min and max: with the defaults, a local x of
				 // 130 becomes 100.
				 pos.x = Mathf.Clamp(pos.x, min.x, max.x);
				 pos.y = Mathf.Clamp(pos.y, min.y, max.y);
				 transform.localPosition = pos;
			}
		 }
#endregion

}
