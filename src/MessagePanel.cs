/*
 * Each time it starts showing, fills its title and body from the message fields of
 * GUIPanelsParams. OK calls GUIPanelsParams.OnMessageOk, which must be set before the click.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Shows GUIPanelsParams' message; OK calls its handler.
    /// </summary>
    public class MessagePanel : wqWindowCustomClip
    {
        [SerializeField] tk2dTextMesh textTitle;
        [SerializeField] tk2dTextMesh textBody;

        protected override void OnStartShow()
        {
            textTitle.text = GUIPanelsParams.messageTitle;
            textBody.text = GUIPanelsParams.messageBody;
        }

        public void OnButtonOk_Clicked()
        {
            GUIPanelsParams.OnMessageOk();
        }
    }
}
