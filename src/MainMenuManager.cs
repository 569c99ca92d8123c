/*
 * Runs the main menu scene. On start it sets which buttons appear for the platform, build type and
 * project settings, fades in from black, starts the menu music and makes sure a player profile
 * exists. Other handlers open panels through windowManager, ask for quit confirmation, reload the
 * menu or leave for the map. Every scene change fades a shadow sprite to black while the bottom
 * panel hides, stores the target scene name in Player.NextScene and then loads the Loader scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace TimeManagerEngine
{
    public class MainMenuManager : wqLocalSingletonBehaviour<MainMenuManager>
    {
        public wqWindowManager windowManager;

        [SerializeField] private Animation bottomPanelAnim;
        [SerializeField] private tk2dSprite shadowScene;
        [SerializeField] private GameObject exitButton;

        [SerializeField] private GameObject trophyButton;
        [SerializeField] private GameObject welcomeLabel;

        [SerializeField] private GameObject profilesButton;

        [SerializeField] private GameObject gameNameText;

        [SerializeField] private GameObject creditsButton;

        public UnityEvent m_ShowCreditsEvent;

        // Use this for initialization
        private void Start()
        {
            //HACK для магаза - убрать кнопку выхода и плашку с именем
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On Android and iOS the exit, welcome and profile controls are hidden, and FadeIn
                // later creates a default profile instead of asking for a name.
                exitButton.SetActive(false);
                welcomeLabel.SetActive(false);
                profilesButton.SetActive(false);
            }
            //HACK для магаза - убрать кнопку выхода и плашку с именем

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ||
                BuildType.instance.type == BuildType.Type.Demo)
            {
                // Credits are only switched on here, for mobile or demo builds. Otherwise the
                // button keeps whatever state the scene gave it.
                creditsButton.SetActive(true);
            }

            StartCoroutine(FadeIn());
            AudioManager.I.PlayMusic(AudioClipId.music_main_menu);

            if (!ProjectSettings.I.isTrophiesEnabled)
            {
                trophyButton.SetActive(false);
            }

            if (gameNameText) gameNameText.SetActive(ProjectSettings.I.showLocalizedGameName);
        }

        public void OpenPlayerPanel()
        {
            windowManager.ShowWnd(nameof(PlayersPanel));
        }

        public void OpenAchievementsPanel()
        {
            windowManager.ShowWnd(nameof(AchievementsPanel));
        }

        public void OpenSettingsPanel()
        {
            windowManager.ShowWnd("SettingsPanel");
        }

        public void MoveToMap()
        {
            windowManager.HideAll();
            StartCoroutine(FadeOut(0));
        }

        public void OnButtonQuit_Click()
        {
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("title_txt_exit_header");
            GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("title_dlg_exit_confirm");

            // The confirm panel's Yes and No call these static callbacks, so they and the texts
            // are replaced each time before it opens.
            GUIPanelsParams.OnConfirmYes = OnQuitConfirmYes_Clicked;
            GUIPanelsParams.OnConfirmNo = OnQuitConfirmNo_Clicked;

            windowManager.ChangeWndTo(nameof(ConfirmPanel));
        }

        private void OnQuitConfirmYes_Clicked()
        {
            windowManager.HideWnd(nameof(ConfirmPanel));
            Player.Instance.Save();
            Application.Quit();
        }
        
        private void OnQuitConfirmNo_Clicked()
        {
            windowManager.HideWnd(nameof(ConfirmPanel));
        }

        IEnumerator FadeIn()
        {
            var col = new Color(0, 0, 0, 1);
            shadowScene.color = col;
            shadowScene.gameObject.SetActive(true);

            bottomPanelAnim.Play("bottom_panel_show");

            // Alpha falls by 1.5 per second, so the black cover clears in about 0.67 s. yield
            // return 0 waits one frame between steps.
            while (col.a > 0)
            {
                shadowScene.color = col;
                col.a = Mathf.Max(0, col.a - 1.5f * Time.deltaTime);
                yield return 0;
            }

            shadowScene.gameObject.SetActive(false);

            // After the fade, an empty selection means no profile is chosen. Mobile then adds one
            // named Player without asking, and other platforms open the name entry panel.
            if (string.IsNullOrEmpty(Player.Instance.SelectedId))
            {
                if (Application.platform == RuntimePlatform.Android ||
                    Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Player.I.AddPlayer("Player");
                }
                else
                {
                    windowManager.ShowWnd(nameof(NewPlayerPanel));
                }
            }
        }

        public void ReloadThisScene()
        {
            StartCoroutine(Reload());
        }

        IEnumerator Reload()
        {
            var col = new Color(0, 0, 0, 0);
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_hide");

            while (col.a < 1)
            {
                shadowScene.color = col;
                // Alpha rises by 2 per second, so the screen is fully black after about 0.5 s.
                col.a = Mathf.Min(1, col.a + 2f * Time.deltaTime);
                yield return 0;
            }
            
            // NextScene is set to MainMenu, and an analytics event named m_PlayingOnLevel plus the
            // current level number is sent before Loader loads.
            Player.I.NextScene = "MainMenu";
            AnalyticsEvents.SendEvent(AnalyticsEvents.m_PlayingOnLevel + Player.I.CurrentLevel);
            SceneManager.LoadScene(nameof(Loader));
        }

        IEnumerator FadeOut(int mode)
        {
            var col = new Color(0, 0, 0, 0);
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_hide");

            while (col.a < 1)
            {
                shadowScene.color = col;
                col.a = Mathf.Min(1, col.a + 2f * Time.deltaTime);
                yield return 0;
            }

            // A first visit with only level 1 unlocked goes to the first comic scene once, and the
            // flag is saved so later visits skip it. From level 51 on, with comic slot 7 set, the
            // second map is chosen. Every other case goes to the main map.
            if (Player.Instance.MaxAvailableLevel == 1 && Player.Instance.comicsShowed[0] == 0)
            {
                Player.Instance.NextScene = "Screensaver1";
                Player.Instance.comicsShowed[0] = 1;
                Player.Instance.Save();
            }
            else if (Player.Instance.CurrentLevel >= 51 && Player.Instance.comicsShowed[7] == 1)
            {
                Player.Instance.NextScene = "SecondaryMetaMap";
            }
            else
            {
                Player.Instance.NextScene = "MetaMap";
            }
            
            SceneManager.LoadScene(nameof(Loader));
        }
        
        public void OnButtonCredits_Clicked()
        {
            m_ShowCreditsEvent.Invoke();
        }
    }
}
