/*
 * Builds a scene's objects in code from its name. Build first adds the global objects, then fills
 * an inactive root named after the scene through one builder per known scene, and activates it.
 * The builders share the static root as the default parent and one atlas for every tk2d sprite.
 * They wire fields, private ones through the reflection in Set, and attach click handlers to
 * tk2dUIItem objects. Windows go under a wqWindowManager, inactive and named after their type.
 * Extras adds the same windows to the main menu and to both maps, with the handlers that fit each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TimeManagerEngine.Example
{
    /// <summary>
    /// Builds each scene's objects as its scene file would, with blank placeholder art and sound.
    /// Any other scene loads empty.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// The scene root that Add falls back to when it is given no parent; Build sets it before
        /// any builder runs.
        /// </summary>
        static Transform root;
        /// <summary>
        /// One shared collection for every tk2d sprite built here; the sprites differ only in the
        /// sprite name they set.
        /// </summary>
        static readonly tk2dSpriteCollectionData atlas = new tk2dSpriteCollectionData { name = "atlas" };

        public static void Build(string name)
        {
            Game.Scene = name;
            // These global objects are added on every build, before the scene root exists, so they
            // sit outside it.
            new GameObject("Player").AddComponent<Player>();
            AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            // A destroyed Unity object tests false, so the clips are filled only while the new
            // AudioManager is still alive.
            if (audio)
            {
                // One blank clip per AudioClipId, named after its id so that GetMusicClip can find
                // it. Each has 80000 samples at 8000 Hz on one channel, which lasts ten seconds.
                audio.musicClips = Enum.GetValues<AudioClipId>().Select(id => AudioClip.Create(id.ToString(), 80000, 1, 8000, false)).ToList();
            }
            new GameObject("AppTimer").AddComponent<AppTimer>();
            new GameObject("ProjectSettings").AddComponent<ProjectSettings>();

            var scene = new GameObject(name);
            // The root stays inactive while it is filled, so the children's Awake and OnEnable
            // wait until SetActive(true) and find every field already set.
            scene.SetActive(false);
            root = scene.transform;
            // A name that matches none of these checks leaves the root empty.
            if (name == "MainMenu") MainMenu();
            if (name == "Loader") Loader();
            // MetaMap holds levels 1 to 50 and SecondaryMetaMap holds levels 51 to 60.
            if (name == "MetaMap") Map(1, 50);
            if (name == "SecondaryMetaMap") Map(51, 60);
            if (name == "Game_temp") Level();
            scene.SetActive(true);
        }

        static void MainMenu()
        {
            Add<BuildType>("BuildType");
            var wm = Add<wqWindowManager>("Windows");
            // The single-window manager is given the same wqWindowManager as the menu.
            Add<wqSingleWindowManager>("SingleWindowManager").wndManager = wm;
            var menu = Add<MainMenuManager>("MainMenuManager");
            menu.windowManager = wm;
            menu.m_ShowCreditsEvent = Credits(wm);
            // Set writes these fields by name, so each string must match a field of
            // MainMenuManager exactly.
            Set(menu, "bottomPanelAnim", Add<Animation>("BottomPanel"));
            Set(menu, "shadowScene", Add<tk2dSprite>("Shadow"));
            Set(menu, "exitButton", Item("ExitButton", root, menu.OnButtonQuit_Click).gameObject);
            Set(menu, "trophyButton", Item("TrophiesButton", root, menu.OpenAchievementsPanel).gameObject);
            Set(menu, "profilesButton", Item("ProfilesButton", root, menu.OpenPlayerPanel).gameObject);
            // The credits button starts inactive.
            Set(menu, "creditsButton", Item("CreditsButton", root, menu.OnButtonCredits_Clicked, false).gameObject);
            Set(menu, "gameNameText", Label("GameName", root, "title_txt_game_name").gameObject);
            // The text mesh goes on the WelcomeLabel's own object, and that object also fills the
            // menu's welcomeLabel field.
            var welcome = Add<WelcomeLabel>("WelcomeLabel");
            welcome.label = welcome.gameObject.AddComponent<tk2dTextMesh>();
            Set(menu, "welcomeLabel", welcome.gameObject);
            Item("PlayButton", root, menu.MoveToMap);
            Item("SettingsButton", root, menu.OpenSettingsPanel);
            Item("ExtrasButton", root, () => wm.ShowWnd(nameof(ExtrasPanel)));

            var players = Window<PlayersPanel>(wm);
            players.playersElements = new List<tk2dTextMesh>();
            players.elementsBorders = new List<GameObject>();
            // Three player slots, Player1 to Player3, each a clickable label with a Border sprite
            // child. Each label and its border go into the two lists at the same index.
            for (int i = 1; i <= 3; i++)
            {
                tk2dTextMesh label = Label("Player" + i, players.transform);
                tk2dUIItem item = label.gameObject.AddComponent<tk2dUIItem>();
                // item is declared inside the loop, so each handler passes its own slot's item.
                item.OnClick += () => players.OnPlayerElement_Clicked(item);
                players.playersElements.Add(label);
                players.elementsBorders.Add(Sprite("Border", label.transform, "border").gameObject);
            }
            // SpriteButton puts the click item and the tk2dSpriteButton on one object, and the
            // field receives the sprite button.
            Set(players, "buttonNew", SpriteButton("NewButton", players.transform, players.OnButtonCreate_Clicked));
            Set(players, "buttonDelete", SpriteButton("DeleteButton", players.transform, players.OnButtonDelete_Clicked));
            Item("OkButton", players.transform, players.OnButtonOk_Clicked);

            var newPlayer = Window<NewPlayerPanel>(wm);
            var input = Add<tk2dUITextInput>("NameInput", newPlayer.transform);
            // The input's label is a child text mesh, and the same mesh also fills the inputText
            // field of newPlayer.
            input.inputLabel = Label("Text", input.transform);
            // Typed text reaches the panel through OnTextChange.
            input.OnTextChange += newPlayer.OnTextChange;
            Set(newPlayer, "nameInput", input);
            Set(newPlayer, "inputText", input.inputLabel);
            Item("OkButton", newPlayer.transform, newPlayer.OnButtonOk_Clicked);
            Set(newPlayer, "cancelButton", SpriteButton("CancelButton", newPlayer.transform, newPlayer.OnButtonCancel_Clicked));

            var message = Window<MessagePanel>(wm);
            Texts(message);
            Item("OkButton", message.transform, message.OnButtonOk_Clicked);
            var confirm = Window<ConfirmPanel>(wm);
            Texts(confirm);
            Item("YesButton", confirm.transform, confirm.OnButtonYes_Clicked);
            Item("NoButton", confirm.transform, confirm.OnButtonNo_Clicked);

            // SettingsPanel has no class of its own. It is a plain window with a close button,
            // plus a button that reloads the scene.
            Item("ReloadButton", Plain<wqWindowCustomClip>(wm, "SettingsPanel").transform, menu.ReloadThisScene);
            Plain<AchievementsPanel>(wm);
            // true selects the main menu's handlers in the extras windows.
            Extras(wm, true);
        }

        static void Loader()
        {
            var loader = Add<Loader>("Loader");
            loader.progress = Add<tk2dUIProgressBar>("ProgressBar");
            // The progress bar's object also carries the Renderer that fills progresRender.
            loader.progresRender = loader.progress.gameObject.AddComponent<Renderer>();
        }

        static void Map(int first, int last)
        {
            var wm = Add<wqWindowManager>("Windows");
            Add<wqSingleWindowManager>("SingleWindowManager").wndManager = wm;
            var map = Add<MetaMapManager>("MetaMapManager");
            map.windowManager = wm;
            map.selectEffect = Sprite("SelectEffect", root, "select_effect").gameObject;
            // Play has two handlers, run in the order they were added: LoadingPanel is shown
            // first, then PlayLevel runs.
            Item("PlayButton", root, () => wm.ShowWnd(nameof(LoadingPanel))).OnClick += map.PlayLevel;
            Item("ExtrasButton", root, () => wm.ShowWnd(nameof(ExtrasPanel)));
            Item("LockButton", root, () => wm.ShowWnd(nameof(LockMessagePanel)));

            for (int level = first; level <= last; level++)
            {
                // Spots get two-digit names: Level01 to Level50 on one map, Level51 to Level60 on
                // the other.
                var spot = Add<MapLevelButton>("Level" + level.ToString("D2"));
                // Ten spots to a row, 100 units apart. Level 1 sits at (100, 100), level 10 at
                // (1000, 100), level 11 at (100, 200) and level 51 at (100, 600).
                spot.transform.position = new Vector3(100 * (1 + (level - 1) % 10), 100 * (1 + (level - 1) / 10), 0);
                spot.gameObject.AddComponent<tk2dUIItem>();
                spot.levelNum = level;
                spot.mapButtonAtlas = atlas;
                spot.buttonSprite = spot.gameObject.AddComponent<tk2dSprite>();
                // Point gets an empty sprite name.
                spot.FlagSprite = Sprite("Point", spot.transform, "");
                spot.flag = Sprite("Flag", spot.transform, "flag").gameObject;
                spot.starsGroup = Obj("Stars", spot.transform);
                // Three Star sprites go under the Stars group, in order.
                spot.stars = Enumerable.Range(1, 3).Select(i => Sprite("Star" + i, spot.starsGroup.transform, "star").gameObject).ToArray();
                spot.road = Obj("Road", spot.transform);
            }
            for (int i = 0; i < 3; i++)
            {
                var decoration = Add<MapEnvironmentObject>("Decoration" + (i + 1));
                // Decorations go to levels first, first + 4 and first + 8: levels 1, 5 and 9 on
                // MetaMap, and 51, 55 and 59 on SecondaryMetaMap. Each tree starts inactive.
                decoration.levelNum = first + 4 * i;
                decoration.envObject = Sprite("Tree", decoration.transform, "tree", false).gameObject;
                decoration.anim = decoration.gameObject.AddComponent<Animation>();
            }
            for (int index = 1; index <= 4; index++)
            {
                var cloud = Add<SkyCloud>("Cloud" + index);
                // Each cloud sits further left and higher than the one before. Cloud 1 is at
                // (-200, 300) and cloud 4 at (-800, 600), with sprites cloud_1 to cloud_4.
                cloud.transform.position = new Vector3(-200 * index, 200 + 100 * index, 0);
                cloud.index = index;
                cloud.cloudAtlas = atlas;
                cloud.cloudSprite = cloud.gameObject.AddComponent<tk2dSprite>();
                cloud.cloudSprite.SetSprite(atlas, "cloud_" + index);
            }

            var loading = Window<LoadingPanel>(wm);
            Set(loading, "m_Animation", loading.gameObject.AddComponent<Animation>());
            var locked = Window<LockMessagePanel>(wm);
            Texts(locked);
            Item("OkButton", locked.transform, locked.OnButtonClick_Ok);
            // false selects the map's handlers.
            Extras(wm, false);
        }

        static void Level()
        {
            // Game_temp holds the level data manager plus buttons for the previous level, the next
            // level and a restart.
            var level = Add<LevelDataManager>("LevelDataManager");
            Item("PrevButton", root, level.PrevLevel);
            Item("NextButton", root, level.NextLevel);
            Item("RestartButton", root, level.RestartLevel);
        }

        /// <summary>
        /// The extras window and the windows it opens, with the main menu's handlers or the map's.
        /// </summary>
        static void Extras(wqWindowManager wm, bool inMainMenu)
        {
            var extras = Window<ExtrasPanel>(wm);
            extras.m_ShowCreditsEvent = Credits(wm);
            // Art, Music, Guides and Cancel each take the main menu version of their handler when
            // inMainMenu is set; Credits has one handler for both cases.
            Item("ArtButton", extras.transform, inMainMenu ? extras.OnButtonClick_Art_InMainMenu : extras.OnButtonClick_Art);
            Item("MusicButton", extras.transform, inMainMenu ? extras.OnButtonClick_Music_InMainMenu : extras.OnButtonClick_Music);
            Item("GuidesButton", extras.transform, inMainMenu ? extras.OnButtonClick_Guides_InMainMenu : extras.OnButtonClick_Guides);
            Item("CancelButton", extras.transform, inMainMenu ? extras.OnButtonClick_Cansel_InMainMenu : extras.OnButtonClick_Cansel);
            Item("CreditsButton", extras.transform, extras.OnButtonCredits_Clicked);

            var art = Window<ArtPanel>(wm);
            var picture = new Texture2D(16, 16);
            // Three sprites are cut from one blank 16 by 16 texture: the upper half, the lower
            // half and the 8 by 8 centre, named art1 to art3.
            var rects = new[] { new Rect(0, 8, 16, 8), new Rect(0, 0, 16, 8), new Rect(4, 4, 8, 8) };
            art.images = rects.Select((rect, i) => Picture(picture, rect, "art" + (i + 1))).ToList();
            art.currentImage = Add<Image>("Image", art.transform);
            art.LeftButton = Add<Button>("LeftButton", art.transform);
            art.RightButton = Add<Button>("RightButton", art.transform);
            Item("SaveButton", art.transform, art.OnBtnSaveClick);
            Item("OkButton", art.transform, inMainMenu ? art.OnButtonClick_Ok_InMainMenu : art.OnButtonClick_Ok);

            var music = Plain<MusicPanel>(wm);
            // A 2 by 1 texture: its left pixel makes the play sprite and its right pixel the pause
            // sprite.
            var icons = new Texture2D(2, 1);
            foreach (AudioClipId id in Enum.GetValues<AudioClipId>())
            {
                // One track entry per AudioClipId, named after its id.
                var track = Add<ExtrasMusicButton>(id.ToString(), music.transform);
                track.id = id;
                track.playSprite = Picture(icons, new Rect(0, 0, 1, 1), "play");
                track.pauseSprite = Picture(icons, new Rect(1, 0, 1, 1), "pause");
                // Each PlayPause button's image starts on the play sprite.
                Add<Button>("PlayPause", track.transform).gameObject.AddComponent<Image>().sprite = track.playSprite;
                Label("Name", track.transform, id.ToString());
                Item("SaveButton", track.transform, track.OnBtnSaveClick);
            }
            Plain<GuidesPanel>(wm);
            // CreditsPanel is the plain window that the event from Credits shows by name.
            Plain<wqWindowCustomClip>(wm, "CreditsPanel");
        }

        static UnityEvent Credits(wqWindowManager wm)
        {
            // Each call makes a new event, so the main menu and the extras window hold separate
            // events that open the same window.
            var showCredits = new UnityEvent();
            showCredits.AddListener(() => wm.ShowWnd("CreditsPanel"));
            return showCredits;
        }

        static GameObject Obj(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name);
            // Add passes root here when it is given no parent.
            go.transform.parent = parent;
            go.SetActive(active);
            return go;
        }

        static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent ?? root, active).AddComponent<T>();
        }

        static T Window<T>(wqWindowManager wm, string name = null) where T : wqWindowCustomClip
        {
            // Windows start inactive under the manager. Unless a name is given, each carries its
            // class name, which is the name passed to ShowWnd here.
            return Add<T>(name ?? typeof(T).Name, wm.transform, false);
        }

        /// <summary>
        /// A window with nothing but a button that closes it.
        /// </summary>
        static T Plain<T>(wqWindowManager wm, string name = null) where T : wqWindowCustomClip
        {
            T window = Window<T>(wm, name);
            // The lambda captures this window, so each close button hides only its own window.
            Item("CloseButton", window.transform, () => wm.HideWnd(window));
            return window;
        }

        static tk2dUIItem Item(string name, Transform parent, Action onClick, bool active = true)
        {
            var item = Add<tk2dUIItem>(name, parent, active);
            item.OnClick += onClick;
            return item;
        }

        static tk2dSpriteButton SpriteButton(string name, Transform parent, Action onClick)
        {
            // The click item and the sprite button share one object.
            return Item(name, parent, onClick).gameObject.AddComponent<tk2dSpriteButton>();
        }

        static tk2dTextMesh Label(string name, Transform parent, string stringId = null)
        {
            var label = Add<tk2dTextMesh>(name, parent);
            // Only a non-null stringId adds a LocalizationItem; its stringId is set by name
            // through Set.
            if (stringId != null) Set(label.gameObject.AddComponent<LocalizationItem>(), "stringId", stringId);
            return label;
        }

        static void Texts(wqWindowCustomClip window)
        {
            // These two fields must exist on the window's own type; MessagePanel, ConfirmPanel and
            // LockMessagePanel are filled this way.
            Set(window, "textTitle", Label("Title", window.transform));
            Set(window, "textBody", Label("Body", window.transform));
        }

        static tk2dSprite Sprite(string name, Transform parent, string spriteName, bool active = true)
        {
            var sprite = Add<tk2dSprite>(name, parent, active);
            sprite.SetSprite(atlas, spriteName);
            return sprite;
        }

        static Sprite Picture(Texture2D texture, Rect rect, string name)
        {
            // The sprite's pivot is its centre.
            Sprite sprite = UnityEngine.Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        /// <summary>
        /// Sets a field, private ones too, as the engine's scene loader does.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            // GetField searches the target's runtime type, and private fields declared on a base
            // class are not found there. A name it does not find gives null, and the SetValue call
            // then throws NullReferenceException.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        }
    }
}
