using UnityEngine.EventSystems;

/// <summary>
/// Raised while a shoot point is dragged, with the point and the pointer event.
/// </summary>
public delegate void OnShootPointDragAct(C16_2ChromatronixShootPoint point, PointerEventData eventData);
