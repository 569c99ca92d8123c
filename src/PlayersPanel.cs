/*
 * A profile chooser that lists player names, marks the selected one and lets the user select,
 * create or delete profiles. Start maps each name label's tk2dUIItem to its text mesh so a click
 * can read the clicked name. Every show, selection and deletion redraws the list and the New and
 * Delete button states from Player.Instance. Deletion goes through ConfirmPanel, with its title,
 * body and Yes/No callbacks passed via GUIPanelsParams, and both answers switch back to this
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class PlayersPanel : wqWindowCustomClip
    {
        /// <summary>
        /// Name slots in display order, parallel to elementsBorders. Slot i shows the i-th entry of
        /// Ids, and border i marks it as selected.
        /// </summary>
        public List<tk2dTextMesh> playersElements;
        public List<GameObject> elementsBorders;

        [SerializeField] private tk2dSpriteButton buttonNew;
        [SerializeField] private tk2dSpriteButton buttonDelete;

        private Dictionary<tk2dUIItem, tk2dTextMesh> cachedPlayerLabels;

        // Use this for initialization
        private void Start()
        {
            cachedPlayerLabels = new Dictionary<tk2dUIItem, tk2dTextMesh>();

            foreach (tk2dTextMesh textMesh in playersElements)
            {
                // Each label needs a tk2dUIItem on the same object, because
                // OnPlayerElement_Clicked looks up the clicked item here.
                cachedPlayerLabels.Add(textMesh.GetComponent<tk2dUIItem>(), textMesh);
            }
        }

        protected override void OnStartShow()
        {
            base.OnStartShow();
            UpdateList();
            UpdateButtons();
        }

        //Обновляет значения имен в списке игроков
        void UpdateList()
        {
            print(Player.Instance.SelectedId);
            int i;
            //Скрываем все имена
            for (i = 0; i < playersElements.Count; i++)
            {
                // All slots are hidden first, so slots beyond the current profile count stay
                // hidden after a deletion.
                playersElements[i].gameObject.SetActive(false);
            }

            i = 0;

            //Цикл по всем доступным именам
            foreach (string id in Player.Instance.Ids)
            {
                if (i < Player.Instance.Ids.Count)
                {
                    playersElements[i].gameObject.SetActive(true);
                    playersElements[i].text = id;
                    elementsBorders[i].SetActive(id.Equals(Player.Instance.SelectedId));
                }
                else
                {
                    playersElements[i].gameObject.SetActive(false);
                }

                i += 1;
            }
        }

        //Обновление состояния кнопок идет в зависимости от кол-ва доступных имен
        void UpdateButtons()
        {
            // At 3 or more profiles New is disabled, and with 1 or none Delete is disabled. For
            // example, 2 profiles leave both buttons usable.
            if (Player.Instance.Ids.Count >= 3)
            {
                buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
            else
            {
                buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }

            if (Player.Instance.Ids.Count <= 1)
            {
                buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
            }
            else
            {
                buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
            }
        }

        //Обработчик событий нажатия на элементы из списка
        public void OnPlayerElement_Clicked(tk2dUIItem item)
        {
            // Clicking the name that is already selected skips SelectPlayer and the redraw.
            if (Player.Instance.SelectedId.Equals(cachedPlayerLabels[item].text)) return;

            Player.I.SelectPlayer(cachedPlayerLabels[item].text);
            UpdateList();
        }

        //Обработчик кнопки Ок
        public void OnButtonOk_Clicked()
        {
            Player.Instance.Save();
            wqSingleWindowManager.Instance.wndManager.HideWnd(this);
        }

        //Обработчик клика на кнопку Создать
        public void OnButtonCreate_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo(nameof(NewPlayerPanel));
        }

        //Обработчик кнопки Удалить
        public void OnButtonDelete_Clicked()
        {
            // With one profile left the handler returns, just as UpdateButtons also disables
            // Delete then.
            if (Player.Instance.Ids.Count == 1) return;

            GUIPanelsParams.confirmTitle =
                LocalizationManager.GetLocalizedString("profiles_txt_header_delete_player");

            // The confirm text is a format string, with the selected id filled in as its first
            // argument.
            GUIPanelsParams.confirmBody = string.Format(
                LocalizationManager.GetLocalizedString("profiles_dlg_delete_confirm"), Player.Instance.SelectedId);

            GUIPanelsParams.OnConfirmYes = OnDeleteConfirm_Yes;
            GUIPanelsParams.OnConfirmNo = OnDeleteConfirm_No;

            wqSingleWindowManager.Instance.wndManager.ChangeWndTo(nameof(ConfirmPanel));
        }

        //Click по Yes в диалоге "Удалить игрока?"
        public void OnDeleteConfirm_Yes()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo(nameof(PlayersPanel));
            //Удаляем профиль
            Player.I.DeletePlayer();
            // The list and buttons are redrawn after DeletePlayer, so the removed name and the new
            // count show at once.
            UpdateList();
            UpdateButtons();
        }

        //Click по No в диалоге "Удалить игрока?"
        public void OnDeleteConfirm_No()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo(nameof(PlayersPanel));
        }
    }
}
