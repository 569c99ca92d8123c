/*
 * Each time it starts showing, fills its title and body from the confirm fields of
 * GUIPanelsParams. Yes and No clicks call the handlers stored there, so callers set all four
 * fields before opening the window.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Asks GUIPanelsParams' question; Yes and No call their handlers.
    /// </summary>
    public class ConfirmPanel : wqWindowCustomClip
    {
        [SerializeField] tk2dTextMesh textTitle;
        [SerializeField] tk2dTextMesh textBody;

        protected override void OnStartShow()
        {
            textTitle.text = GUIPanelsParams.confirmTitle;
            textBody.text = GUIPanelsParams.confirmBody;
        }

        public void OnButtonYes_Clicked()
        {
            GUIPanelsParams.OnConfirmYes();
        }

        public void OnButtonNo_Clicked()
        {
            GUIPanelsParams.OnConfirmNo();
        }
    }
}
