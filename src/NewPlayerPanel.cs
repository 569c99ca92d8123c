/*
 * The name entry window for creating a player profile. Each time it opens, the input is cleared.
 * With no profiles yet, Cancel is disabled and the first-launch flag is set, so once a name is
 * accepted the window simply closes instead of returning to the profile list. OK trims the name
 * and rejects an empty or already used one by filling GUIPanelsParams and switching to the message
 * panel, whose OK comes back here. A listed special character typed as the last character is
 * removed.
 */
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
    public class NewPlayerPanel : wqWindowCustomClip
    {
        [SerializeField] private tk2dSpriteButton cancelButton;

        [SerializeField] private tk2dUITextInput nameInput;
        [SerializeField] private tk2dTextMesh inputText;

        private bool isFirstLaunch;

        protected override void Awake()
        {
            base.Awake();

            nameInput.emptyDisplayText = LocalizationManager.GetLocalizedString("profiles_dlg_type_here");
        }

        protected override void OnStartShow()
        {
            nameInput.Text = "";

            if (Player.Instance.Ids.Count <= 0)
            {
                cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
                isFirstLaunch = true;
            }
            else
            {
                cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
                isFirstLaunch = false;
            }

            base.OnStartShow();
        }

        //Обработчик кнопки Создать
        public void OnButtonOk_Clicked()
        {
            var name = nameInput.Text.Trim();

            // Trim runs first, so a name made only of spaces counts as empty and is reported that
            // way.
            if (!string.IsNullOrEmpty(name))
            {
                if (Player.Instance.Ids.Contains(name))
                {
                    GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                    GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_exist");
                    GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;
                    MainMenuManager.Instance.windowManager.ChangeWndTo(nameof(MessagePanel));
                    return;
                }

                Player.I.AddPlayer(name);
            }
            else
            {
                GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_name_empty");
                GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;
                MainMenuManager.Instance.windowManager.ChangeWndTo(nameof(MessagePanel));
                return;
            }

            // On first launch the window just hides. Otherwise the profile list is shown.
            if(isFirstLaunch)
            {
                MainMenuManager.Instance.windowManager.HideWnd(this);
                isFirstLaunch = false;
                return;
            }
            
            MainMenuManager.Instance.windowManager.ChangeWndTo(nameof(PlayersPanel));
        }

        public void OnTextChange()
        {
            string specialCharsStr = "`~!@#№$%^&*()-_=+,.<>/?[]{}\\|/'\"";

            // Empty input has no last character to check.
            if (inputText.text.Length == 0)
            {
                return;
            }

            // Only the newest character is checked, so input Bob! becomes Bob. The cleaned text is
            // written back through nameInput.Text.
            char currChar = inputText.text[inputText.text.Length - 1];

            if (specialCharsStr.Contains(currChar))
            {
                nameInput.Text = inputText.text.Remove(inputText.text.Length - 1);
            }
        }

        //Обработчик кнопки Отмена
        public void OnButtonCancel_Clicked()
        {
            MainMenuManager.Instance.windowManager.ChangeWndTo(nameof(PlayersPanel));
        }

        public void OnMessageOk_Clicked()
        {
            MainMenuManager.Instance.windowManager.ChangeWndTo(nameof(NewPlayerPanel));
        }
    }
}
