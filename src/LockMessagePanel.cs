/*
 * A message window holding title and body text meshes, which closes itself through the map scene's
 * window manager on OK.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class LockMessagePanel : wqWindowCustomClip
    {

        [SerializeField] tk2dTextMesh textTitle;
        [SerializeField] tk2dTextMesh textBody;
       
        public void OnButtonClick_Ok()
        {
            MetaMapManager.Instance.windowManager.HideWnd(this);
        }
    }
}
