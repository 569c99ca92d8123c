/*
 * Routes the extras menu's buttons: each handler either hides this panel and opens the art, music
 * or guides panel by its class name, or just closes it. The plain handlers go through the map
 * scene's window manager and the _InMainMenu ones through the main menu's, so each scene has to
 * bind the set that matches its manager. Credits are only raised as a UnityEvent for whatever
 * listeners the scene attached.
 */
using UnityEngine.Events;

namespace TimeManagerEngine
{
    public class ExtrasPanel : wqWindowCustomClip
    {
        public UnityEvent m_ShowCreditsEvent;

        public void OnButtonClick_Art()
        {
            MetaMapManager.Instance.windowManager.HideWnd(this);
            // Hiding first leaves only the target panel open afterwards, and the panel is
            // requested by the name that nameof gives.
            MetaMapManager.Instance.windowManager.ShowWnd(nameof(ArtPanel));
        }

        public void OnButtonClick_Music()
        {
            MetaMapManager.Instance.windowManager.HideWnd(this);
            MetaMapManager.Instance.windowManager.ShowWnd(nameof(MusicPanel));
        }

        public void OnButtonClick_Guides()
        {
            MetaMapManager.Instance.windowManager.HideWnd(this);
            MetaMapManager.Instance.windowManager.ShowWnd(nameof(GuidesPanel));
        }

        public void OnButtonClick_Cansel()
        {
            MetaMapManager.Instance.windowManager.HideWnd(this);
        }

        public void OnButtonClick_Art_InMainMenu()
        {
            MainMenuManager.Instance.windowManager.HideWnd(this);
            MainMenuManager.Instance.windowManager.ShowWnd(nameof(ArtPanel));
        }

        public void OnButtonClick_Music_InMainMenu()
        {
            MainMenuManager.Instance.windowManager.HideWnd(this);
            MainMenuManager.Instance.windowManager.ShowWnd(nameof(MusicPanel));
        }

        public void OnButtonClick_Guides_InMainMenu()
        {
            MainMenuManager.Instance.windowManager.HideWnd(this);
            MainMenuManager.Instance.windowManager.ShowWnd(nameof(GuidesPanel));
        }

        public void OnButtonClick_Cansel_InMainMenu()
        {
            MainMenuManager.Instance.windowManager.HideWnd(this);
        }

        public void OnButtonCredits_Clicked()
        {
            m_ShowCreditsEvent.Invoke();
        }
    }
}
