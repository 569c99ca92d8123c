using UnityEngine;

namespace TimeManagerEngine
{
    public class LoadingPanel : wqWindowCustomClip
    {
        /// <summary>
        /// Never assigned here, so it must be set before these overrides run.
        /// </summary>
        Animation m_Animation;

        bool m_Show;
        bool m_Hide;

        protected override void OnStartShow()
        {
            m_Animation.Play("Show");
        }

        /// <summary>
        /// Plays Hide as soon as Show finishes, so the panel appears only briefly.
        /// </summary>
        protected override void OnFinishShow()
        {
            m_Animation.Play("Hide");
        }
    }
}
