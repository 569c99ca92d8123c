using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// A window: shown by making its object active, then OnStartShow and OnFinishShow.
    /// </summary>
    public class wqWindowCustomClip : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        public void Show()
        {
            gameObject.SetActive(true);
            OnStartShow();
            OnFinishShow();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        protected virtual void OnStartShow()
        {
        }

        protected virtual void OnFinishShow()
        {
        }
    }
}
