/*
 * Keeps a greeting, made of the localized hello text followed by the selected profile id, on a
 * tk2d label, a Unity UI label or both. It refreshes whenever Player raises its selection-change
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
    public class WelcomeLabel : MonoBehaviour
    {
        public tk2dTextMesh label;

        public Text labelUI;

        private void Awake()
        {
            Player.Instance.event_selectedIdChanged += UpdateLabel;
            UpdateLabel(Player.Instance.SelectedId);
        }

        private void OnDestroy()
        {
            // Unsubscribing stops the Player singleton from calling back into this destroyed
            // label.
            Player.Instance.event_selectedIdChanged -= UpdateLabel;
        }

        void UpdateLabel(string id)
        {
            string text = LocalizationManager.GetLocalizedString("title_txt_hello") + id;

            if (label)
            {
                label.text = text;
            }

            if (labelUI)
            {
                labelUI.text = text;
            }
        }
    }
}
