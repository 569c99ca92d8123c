/*
 * Drives a loading overlay's animation from the window's show lifecycle: the Show clip plays when
 * showing starts, and the Hide clip plays as soon as showing finishes.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class LoadingPanel : wqWindowCustomClip
    {
        /// <summary>
        /// Set by the scene.
        /// </summary>
        [SerializeField] Animation m_Animation;

        bool m_Show;
        bool m_Hide;

        protected override void OnStartShow()
        {
            m_Animation.Play("Show");
        }

        protected override void OnFinishShow()
        {
            m_Animation.Play("Hide");
        }
    }
}
