using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Shows and hides the windows on its child objects, found by object name.
    /// </summary>
    public class wqWindowManager : MonoBehaviour
    {
        public void ShowWnd(string name)
        {
            Window(name).Show();
        }

        public void HideWnd(string name)
        {
            Window(name).Hide();
        }

        public void HideWnd(wqWindowCustomClip window)
        {
            window.Hide();
        }

        public void HideAll()
        {
            foreach (Transform child in transform)
            {
                wqWindowCustomClip window = child.GetComponent<wqWindowCustomClip>();
                if (window && window.gameObject.activeSelf)
                {
                    window.Hide();
                }
            }
        }

        /// <summary>
        /// Hides every shown window, then shows that one.
        /// </summary>
        public void ChangeWndTo(string name)
        {
            HideAll();
            ShowWnd(name);
        }

        wqWindowCustomClip Window(string name)
        {
            return transform.Find(name).GetComponent<wqWindowCustomClip>();
        }
    }
}
