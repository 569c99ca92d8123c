/*
 * Scrolls a cloud sprite to the right at a speed chosen by its index. Once it passes x = 2000, it
 * respawns at a random point off to the left.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class SkyCloud : MonoBehaviour
    {
        public tk2dSpriteCollectionData cloudAtlas;
        public tk2dBaseSprite cloudSprite;

        public int index = 1;

        private float speed;

        private Vector3 pos = Vector3.zero;

        private void Start()
        {
            pos = transform.position;
            // The first pass keeps the scene position, and only respawns randomize it.
            Init(false);
        }

        public void Init(bool isChangePos = true)
        {
            speed = 30;

            // Index 2 gets 50, 3 gets 70, 4 gets 90, and 1 or any other value keeps 30. Update
            // multiplies the speed by AppTimer's guiDTime each frame.
            if (index == 2) speed = 50;
            else if (index == 3) speed = 70;
            else if (index == 4) speed = 90;

            if (!isChangePos) return;

            // Respawn x falls between -3700 and -1700. Indexes below 3 respawn lower (y 220 to
            // 420), and the rest at y 450 to 650.
            pos.x = Random.Range(-1700f, -3700f);

            if (index < 3)
            {
                pos.y = Random.Range(220f, 420f);
            }
            else
            {
                pos.y = Random.Range(450f, 650f);
            }
        }

        private void Update()
        {
            pos.x += speed * AppTimer.Instance.guiDTime;
            transform.position = pos;

            if (pos.x >= 2000)
            {
                Init();
            }
        }
    }
}
