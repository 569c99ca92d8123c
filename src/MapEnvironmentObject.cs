using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Map decoration that starts its animation at a random delay of 0–2 s once its level is
    /// unlocked, so objects do not move in sync.
    /// </summary>
    public class MapEnvironmentObject : MonoBehaviour
    {
        public int levelNum;

        public GameObject envObject;
        public Animation anim;

        private void Start()
        {
            MetaMapManager.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
            HandleOnMapButtonUpdate();
            envObject.SetActive(true);
        }

        void HandleOnMapButtonUpdate()
        {
            if (Player.Instance.MaxAvailableLevel >= levelNum && anim != null)
            {
                StopAllCoroutines();
                StartCoroutine(EI_AnimDelay());
            }
        }

        IEnumerator EI_AnimDelay()
        {
            // The pending delay is stopped above and the animation here, so repeated map updates
            // restart the random delay rather than stack.
            anim.Stop();
            yield return new WaitForSeconds(Random.Range(0.0f, 2.0f));
            anim.Play();
        }
    }
}
