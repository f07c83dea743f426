/*
 * Colors a UI Text to show whether its button is enabled, using normalColor or disableColor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineBex
{
    public class ButtonLabel : MonoBehaviour
    {
        public Text text;

        public Color normalColor = Color.white;

        public Color disableColor = Color.white;

        /// <summary>
        /// These context menu entries let both states be previewed from the component's inspector
        /// menu.
        /// </summary>
        [ContextMenu("Normal")]
        private void Normal()
        {
            UpdateLabelState(disable: false);
        }

        [ContextMenu("Disable")]
        private void Disable()
        {
            UpdateLabelState(disable: true);
        }

        public void UpdateLabelState(bool disable)
        {
            if (disable)
            {
                text.color = disableColor;
            }
            else
            {
                text.color = normalColor;
            }
        }
    }
}
