/*
 * Receives deselect events but does nothing with them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemSelect : MonoBehaviour, IDeselectHandler {
    public void OnDeselect(BaseEventData eventData) {
        
    }
}
