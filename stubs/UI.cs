// Stand-in for the Unity engine's UI and event types, so the game's scripts run here without the
// engine.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>
        /// The Image on the button's own object.
        /// </summary>
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }
}
