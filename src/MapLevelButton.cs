/*
 * Draws one level spot on the map from the player's progress and lets a click make that level
 * current. Start subscribes to the map manager's refresh event and draws once. Presses and
 * releases redraw directly, and a click ends by calling MetaMapManager.UpdateButtons. Each redraw
 * may first change Player.CurrentLevel so it stays on the same half of the map as this button
 * (levels up to 50, or above 50). It then picks locked, open or selected art from the level's star
 * count.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class MapLevelButton : MonoBehaviour
    {
        /// <summary>
        /// A one-based level number, so levelStars is read at levelNum - 1.
        /// </summary>
        public int levelNum;

        public Collider btnCollider;
        public Renderer btnRenderer;

        public tk2dSpriteCollectionData mapButtonAtlas;
        public tk2dBaseSprite buttonSprite;
        public tk2dBaseSprite FlagSprite;

        public GameObject flag;
        public GameObject starsGroup;
        public GameObject road;

        public GameObject[] stars;

        private tk2dUIItem uiItem;

        private void Start()
        {
            uiItem = gameObject.GetComponent<tk2dUIItem>();

            uiItem.OnClick += HandleOnClick;
            uiItem.OnDown += HandleOnDown;
            uiItem.OnUp += HandleOnRelease;

            MetaMapManager.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
            HandleOnMapButtonUpdate();
        }

        void HandleOnRelease()
        {
            HandleOnMapButtonUpdate();
        }

        void HandleOnDown()
        {
            HandleOnMapButtonUpdate();
        }

        void HandleOnClick()
        {
            // A locked level cannot become current, but UpdateButtons is called either way.
            if (Player.Instance.MaxAvailableLevel >= levelNum)
            {
                Player.Instance.CurrentLevel = levelNum;
            }

            MetaMapManager.Instance.UpdateButtons();
        }

        public void HandleOnMapButtonUpdate()
        {
            Player player = Player.Instance;

            // Example: the button for level 12 sets CurrentLevel 57 to 50, and the button for
            // level 60 sets CurrentLevel 12 to 51.
            if (levelNum <= 50 && player.CurrentLevel > 50)
            {
                player.CurrentLevel = 50;
            }

            if (levelNum > 50 && player.CurrentLevel <= 50)
            {
                player.CurrentLevel = 51;
            }

            // The spot is locked when its level is beyond the highest unlocked one. For example,
            // MaxAvailableLevel 8 locks levelNum 9 and above.
            if (player.MaxAvailableLevel < levelNum)
            {
                //Закрыт
                buttonSprite.SetSprite(mapButtonAtlas, "spot_1");
                FlagSprite.SetSprite(mapButtonAtlas, "Point_Closed");

                flag.SetActive(false);
                starsGroup.SetActive(false);
            }
            else if (player.CurrentLevel != levelNum)
            {
                //Открыт
                if (player.levelStars[levelNum - 1] >= 3)
                {
                    // золото
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_5");
                    FlagSprite.SetSprite(mapButtonAtlas, "Point_Gold");
                }
                else if (player.levelStars[levelNum - 1] == 2)
                {
                    // серебро
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_4");
                    FlagSprite.SetSprite(mapButtonAtlas, "Point_Silver");
                }
                else if (player.levelStars[levelNum - 1] == 1)
                {
                    // бронза
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_3");
                    FlagSprite.SetSprite(mapButtonAtlas, "Point_Bronze");
                }
                else
                {
                    // открыт
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_2");
                    FlagSprite.SetSprite(mapButtonAtlas, "Point_Open");
                }

                // When the spot is open but not current, its flag and stars stay hidden. The art
                // above reads 3 or more stars as gold, 2 as silver, 1 as bronze and anything lower
                // as plain open.
                flag.SetActive(false);
                starsGroup.SetActive(false);
            }
            else
            {
                //Выбран
                MetaMapManager.Instance.selectEffect.transform.position = transform.position;

                // The selected spot uses the same star-to-art mapping as an open one, and the
                // select effect has already moved onto this button.
                if (player.levelStars[levelNum - 1] >= 3)
                {
                    // золото
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_5");
                    FlagSprite.SetSprite(mapButtonAtlas, "Point_Gold");
                }
                else if (player.levelStars[levelNum - 1] == 2)
                {
                    // серебро
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_4");
                    FlagSprite.SetSprite(mapButtonAtlas, "Point_Silver");
                }
                else if (player.levelStars[levelNum - 1] == 1)
                {
                    // бронза
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_3");
                    FlagSprite.SetSprite(mapButtonAtlas, "Point_Bronze");
                }
                else
                {
                    // открыт
                    buttonSprite.SetSprite(mapButtonAtlas, "spot_2");
                    FlagSprite.SetSprite(mapButtonAtlas, "Point_Open");
                }

                // Star i is shown when i is below the earned count. For example, 2 stars turn on
                // stars[0] and stars[1] and hide the rest.
                for (int i = 0; i < stars.Length; i++)
                {
                    if (i < player.levelStars[levelNum - 1])
                    {
                        stars[i].SetActive(true);
                    }
                    else
                    {
                        stars[i].SetActive(false);
                    }
                }

                flag.SetActive(true);
                // starsGroup is hidden only for a negative star count.
                starsGroup.SetActive(player.levelStars[levelNum - 1] >= 0);
            }
        }
    }
}
