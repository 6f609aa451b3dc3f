/*
 * Builds in code every object, component and field link that the scenes and prefabs need, with no
 * art. Install must run before any scene loads: it makes the shared popup animator controller,
 * registers a builder function for each prefab path, and hooks Build onto scene loading. Build
 * then makes a camera, event system and canvas for whichever scene loads and fills it by scene
 * name. The small helpers (Obj, Add, Label, Button, Popup and the rest) create a child object,
 * attach one component and return it, so each builder wires a component's fields to the children
 * it has just made.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the game's scene files and prefabs would hold, built in code: the GameObjects, the game's
/// components on them and their wired fields. Art is left blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One controller with StartAnimation and EndAnimation states, made in Install and given to the
    /// Animator of every popup that Popup builds.
    /// </summary>
    private static RuntimeAnimatorController popupAnimations;

    /// <summary>
    /// Registers the prefabs and builds each scene that SceneManager loads.
    /// </summary>
    public static void Install()
    {
        // Made before RegisterPrefabs, because the popup builders read this field when they run.
        popupAnimations = Controller().State("StartAnimation", 0.3f).State("EndAnimation", 0.3f);
        RegisterPrefabs();
        // Removing Build before adding it keeps exactly one handler on sceneLoaded even if Install
        // runs more than once, so a scene is never built twice.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
    }

    #region Helpers

    private static RuntimeAnimatorController Controller()
    {
        // Every controller carries an AnimatorManager behaviour; the State and Transition calls
        // chained on the result add to this controller.
        var controller = new RuntimeAnimatorController();
        controller.behaviours.Add(ScriptableObject.CreateInstance<AnimatorManager>());
        return controller;
    }

    private static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // SetParent with false keeps the child's local position, rotation and scale as they are
        // instead of adjusting them to hold its world placement.
        if (parent != null) go.transform.SetParent(parent, false);
        // Called for true as well, so a caller can build an object that starts hidden by passing
        // false.
        go.SetActive(active);
        return go;
    }

    private static T Add<T>(string name, Transform parent) where T : Component { return Obj(name, parent).AddComponent<T>(); }
    private static Text Label(string name, Transform parent, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }
    private static Image Picture(string name, Transform parent) { return Add<Image>(name, parent); }
    private static MyButton Button(string name, Transform parent) { return Add<MyButton>(name, parent); }
    private static TextMesh Mesh(string name, Transform parent) { return Add<TextMesh>(name, parent); }
    /// <summary>
    /// Loads count sprites named by path plus an index from zero, so
    /// Sprites("Textures/Gems/Normal", 5) loads Normal0 to Normal4, in that order.
    /// </summary>
    private static Sprite[] Sprites(string path, int count) { return Enumerable.Range(0, count).Select(i => Resources.Load<Sprite>(path + i)).ToArray(); }

    private static Animator Animate(GameObject go, RuntimeAnimatorController controller)
    {
        var animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = controller;
        return animator;
    }

    /// <summary>
    /// Adds a CanvasGroup, an Animator on the shared popup controller and one MyButton child per
    /// name, then attaches T last and returns it so the caller can wire T's own fields.
    /// </summary>
    private static T Popup<T>(GameObject go, params string[] buttons) where T : GenericPopup
    {
        go.AddComponent<CanvasGroup>();
        Animate(go, popupAnimations);
        foreach (string button in buttons) Button(button, go.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A prefab here is a builder function registered under a path rather than an asset on disk.
    /// </summary>
    private static void Prefab(string path, Func<GameObject> build) { Resources.Register(path, build); }

    #endregion

    #region Prefabs

    private static void RegisterPrefabs()
    {
        Prefab("AllSounds", () =>
        {
            var go = Obj("AllSounds");
            // Fills the sound list with every SoundNames name, in enum order.
            go.AddComponent<AllSounds>().testSound = Enum.GetNames(typeof(SoundNames)).ToList();
            return go;
        });
        foreach (string name in new[] { "TutorialPopupNoImage", "TutorialPopupImage_Bomb" })
        {
            // Both prefabs share the same layout and differ only in their object name, which each
            // builder captures.
            string popupName = name;
            Prefab("Popups/" + popupName, () =>
            {
                var go = Obj(popupName);
                Label("StoryText", go.transform);
                Picture("Image", go.transform);
                Popup<GenericPopup>(go, "TapToContinue");
                return go;
            });
        }
        // The start button is named from an AllButtons value, so its name must stay in step with
        // that enum.
        Prefab("Popups/GoalsPanel", () => { var go = Obj("GoalsPanel"); Label("Title", go.transform, "Goals"); Popup<GenericPopup>(go, AllButtons.StartButton_MissionPanel.ToString()); return go; });
        foreach (string name in new[] { "ShopPopup_Coins", "ShopPopup_Diamonds", "InGameMenuPopup" })
        {
            string popupName = name;
            Prefab("Popups/" + popupName, () => { var go = Obj(popupName); Popup<GenericPopup>(go, "CloseButton"); return go; });
        }
        Prefab("Popups/OutOfMoves_Popup", () =>
        {
            var go = Obj("OutOfMoves_Popup");
            Label("Title", go.transform, "Out of moves");
            Popup<GenericPopup>(go, AllButtons.EndGame_OutOfMoves.ToString());
            return go;
        });
        Prefab("Popups/Info_PopUp", () =>
        {
            var go = Obj("Info_PopUp");
            var popup = Popup<BoosterUnavailablePopup>(go, AllButtons.Close_InfoPopUp.ToString());
            popup.characterImageHolder = Obj("Character", go.transform).transform;
            popup.storyText = Label("StoryText", go.transform);
            // The story text is built and then hidden.
            popup.storyText.gameObject.SetActive(false);
            return go;
        });
        Prefab("Popups/BombPopup", () =>
        {
            var go = Obj("BombPopup");
            var popup = Popup<BombPopup>(go, "TapToContinue");
            popup.bomb = Picture("Bomb", go.transform);
            popup.fruit = Picture("Fruit", go.transform);
            return go;
        });
        Prefab("Popups/AnimalChangeTutorial", () =>
        {
            var go = Obj("AnimalChangeTutorial");
            var popup = Popup<AnimalChangeTutorial>(go);
            popup.character1 = Picture("Character1", go.transform);
            popup.character2 = Picture("Character2", go.transform);
            popup.text = Label("Text", go.transform);
            return go;
        });
        Prefab("Popups/BoxPrizePopup", BoxPrizePopup);
        Prefab("Popups/ShopPopup_Boosters", BoosterShop);
        Prefab("Popups/UpgradePopup", UpgradePopup);
        // Registers ten prefabs, one per colour from 0 to 4 and character 0 or 1; colour 3 and
        // character 1 give UIAnimals/AnimalUI_3_1.
        for (int color = 0; color < 5; color++)
            for (int character = 0; character < 2; character++)
            {
                // Declared inside the loop body so each builder captures its own name; a lambda
                // that read color and character when called would see them after the loops end, at
                // 5 and 2.
                string name = "AnimalUI_" + color + "_" + character;
                Prefab("UIAnimals/" + name, () => AnimalUI(name));
            }
        Prefab("Interfaces/TopInterface", () =>
        {
            var go = Obj("TopInterface");
            go.AddComponent<CanvasGroup>();
            var top = go.AddComponent<TopInterfaceController>();
            top.coinsText = Label("Coins", go.transform);
            top.diamondsText = Label("Diamonds", go.transform);
            // One of the three button names comes from AllButtons and the other two are literal.
            foreach (string button in new[] { AllButtons.UpgradesButton.ToString(), "CoinsButton", "DiamondsButton" }) Button(button, go.transform);
            return go;
        });
        Prefab("Interfaces/LevelCompleted", () => LevelEnd<LevelCompletedController>("LevelCompleted"));
        Prefab("Interfaces/LevelFailed", () => LevelEnd<LevelFailedBoxes>("LevelFailed"));
        // One prefab per BoxTypes value, registered under BoxTypes/ plus the value's name.
        foreach (BoxTypes box in Enum.GetValues(typeof(BoxTypes)))
        {
            string name = box.ToString();
            Prefab("BoxTypes/" + name, () => RewardBox(name));
        }
        Prefab("Objects/TreasureChest_Gems", () =>
        {
            var go = Obj("TreasureChest_Gems");
            var chest = go.AddComponent<TreasureChestScript>();
            var holder = Obj("Counter", go.transform).transform;
            chest.text = Mesh("Text", holder);
            chest.shadow = Mesh("Shadow", holder);
            chest.ps = Add<ParticleSystem>("Sparkles", go.transform);
            chest.life = Obj("Life", go.transform);
            return go;
        });
        Prefab("Objects/RewardDiamond", () =>
        {
            var go = Obj("RewardDiamond");
            var diamond = go.AddComponent<RewardDiamondScript>();
            diamond.text1 = Mesh("Text", go.transform);
            diamond.text2 = Mesh("Shadow", go.transform);
            return go;
        });
    }

    private static GameObject BoxPrizePopup()
    {
        var go = Obj("BoxPrizePopup");
        var view = go.AddComponent<PrizePopupScript>();
        view.spinTheWheelPuzzles = Obj("SpinTheWheelPuzzles", go.transform, false);
        view.puzzlePiecesHolder = Obj("PuzzlePieces", go.transform).transform;
        view.popupImage = Picture("PrizeImage", go.transform);
        view.popupPrizeText = Label("PrizeText", go.transform, "You won a chest!");
        view.characterName = Label("CharacterName", go.transform);
        view.bombImage = Picture("BombImage", go.transform);
        view.bonusDamageText = Label("BonusDamage", go.transform);
        view.damageText = Label("Damage", go.transform);
        view.wonMessage = Label("WonMessage", go.transform);
        // A one-element array with a single position object.
        view.characterPosition = new[] { Obj("CharacterPosition", go.transform).transform };
        // Popup is called after the fields are wired, so PrizePopupScript is attached before the
        // GenericPopup that Popup adds.
        Popup<GenericPopup>(go, AllButtons.ContinueButton_EndScreen.ToString());
        return go;
    }

    private static GameObject RewardBox(string name)
    {
        var go = Obj(name);
        var box = go.AddComponent<RewardBoxComponent>();
        box.dayText = Label("Day", go.transform);
        box.openTime = Label("OpenTime", go.transform);
        box.lockPicture = Obj("Lock", go.transform, false);
        // Lock and Bifa start inactive while Sunshine starts active.
        box.bifa = Obj("Bifa", go.transform, false);
        box.sunshine = Obj("Sunshine", go.transform);
        box.boxHolders = new[] { Obj("Holder", go.transform).transform };
        // Loads a single sprite, the box's name plus Open plus index 0; a box named Gold would
        // load BoxTypes/GoldOpen0.
        box.boxOpen = Sprites("BoxTypes/" + name + "Open", 1);
        box.oldTexture = Resources.Load<Sprite>("BoxTypes/" + name);
        box.bg = Picture("Bg", go.transform);
        box.border = Picture("Border", go.transform);
        go.AddComponent<OnObjectEventAnimation>();
        // An event half a second into Appear that names AddSound and carries the SoundNames value
        // as its integer argument.
        var appear = new AnimationEvent { functionName = "AddSound", time = 0.5f, intParameter = (int)SoundNames.BidDiamondPrizeAppear };
        var animations = Controller().State("Appear", 1f, null, appear);
        // Appear is set as the controller's default state.
        animations.defaultState = "Appear";
        Animate(go, animations);
        return go;
    }

    /// <summary>
    /// T must derive from LevelCompletedController, so LevelFailedBoxes is wired through the same
    /// fields as LevelCompletedController.
    /// </summary>
    private static GameObject LevelEnd<T>(string name) where T : LevelCompletedController
    {
        var go = Obj(name);
        go.AddComponent<CanvasGroup>();
        var holders = Obj("Boxes", go.transform).transform;
        var controller = go.AddComponent<T>();
        // One holder per BoxTypes name, in enum order, all under the Boxes object that is also
        // assigned to box.
        controller.boxHolder = Enum.GetNames(typeof(BoxTypes)).Select(b => Obj(b, holders).transform).ToArray();
        controller.boxName = Label("BoxName", go.transform);
        controller.box = holders.gameObject;
        // Only MenuButton_LevelCompleted takes its name from AllButtons; KeyHolder and
        // MenuButton_Replay are literal names.
        foreach (string button in new[] { "KeyHolder", AllButtons.MenuButton_LevelCompleted.ToString(), "MenuButton_Replay" }) Button(button, go.transform);
        return go;
    }

    private static GameObject BoosterShop()
    {
        var go = Obj("ShopPopup_Boosters");
        // No button names are passed, so the close button is built separately below inside a
        // Header child.
        var shop = Popup<BoosterShopPopup>(go);
        Button(AllButtons.CloseButton_Shop.ToString(), Obj("Header", go.transform).transform);
        shop.coinText = Label("Coins", go.transform);
        // The three arrays share the same four slots and are filled together in the loop below.
        shop.lockImaages = new GameObject[4];
        shop.buttons = new ShopButton[4];
        shop.totalBoosters = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            shop.buttons[i] = ShopEntry("Button_" + i, go.transform);
            shop.lockImaages[i] = Obj("Lock_" + i, go.transform);
            Label("Text", shop.lockImaages[i].transform);
            var icon = Obj("BoosterIcon_" + i, go.transform);
            // The same Text is both the shop's count for slot i and the booster's
            // availableBoosters, so both refer to one label.
            shop.totalBoosters[i] = Label("Count", Obj("Counter", icon.transform).transform);
            BoosterButton(icon, shop.totalBoosters[i]);
        }
        shop.comboButton = ShopEntry("SpecialPack", go.transform);
        shop.comboLocked = Obj("ComboLock", go.transform);
        Label("Text", shop.comboLocked.transform);
        return go;
    }

    private static ShopButton ShopEntry(string name, Transform parent)
    {
        var entry = Add<ShopButton>(name, parent);
        var t = entry.transform;
        entry.largeImage = Picture("LargeImage", t);
        entry.coinImage = Picture("CoinImage", t);
        entry.coinText = Label("Price", t);
        entry.nameText = Label("Name", t);
        entry.buyImage = Picture("BuyImage", t);
        // The button field holds the Buy object, and the price label sits under it.
        entry.button = Button("Buy", t).gameObject;
        entry.buttonText = Label("ButtonText", entry.button.transform);
        entry.redBand = Obj("RedBand", t, false);
        entry.redCircle = Obj("RedCircle", t, false);
        // An Animator with no controller, so nothing plays on it unless a controller is assigned
        // later.
        entry.animator = Animate(entry.gameObject, null);
        return entry;
    }

    private static BoosterScript BoosterButton(GameObject go, Text count)
    {
        var booster = go.AddComponent<BoosterScript>();
        booster.normal = Resources.Load<Sprite>("Textures/Boosters/Normal");
        booster.locked = Resources.Load<Sprite>("Textures/Boosters/Locked");
        // Selected and Plus start inactive.
        booster.selected = Obj("Selected", go.transform, false);
        booster.bg = Picture("Bg", go.transform);
        booster.levelText = Label("UnlockLevel", go.transform);
        booster.availableBoosters = count;
        booster.plus = Obj("Plus", go.transform, false);
        return booster;
    }

    private static GameObject AnimalUI(string name)
    {
        var go = Obj(name);
        Animate(Obj("Body", go.transform), null);
        var monster = go.AddComponent<MonsterUpgradeScript>();
        // Four upgrade stages, each with exactly one object to add and one to replace.
        monster.visualUpgrades = Enumerable.Range(0, 4).Select(i => new VisualUpgrades
        {
            objectsToAdd = new[] { Obj("Added" + i, go.transform) },
            objectsToReplace = new[] { Obj("Replaced" + i, go.transform) }
        }).ToArray();
        return go;
    }

    private static GameObject UpgradePopup()
    {
        var go = Obj("UpgradePopup");
        // Two buttons, one named from AllButtons and one literal.
        var popup = Popup<UpgradesPopup>(go, AllButtons.BackButton.ToString(), "ExitButton");
        var t = go.transform;
        var category = Obj("BombCategory", t).transform;
        for (int color = 0; color < 5; color++)
        {
            // Five gem buttons under BombCategory, each with its own Image and an Exclamation
            // child.
            var gem = Button("Color_" + color, category);
            gem.gameObject.AddComponent<Image>();
            Obj("Exclamation", gem.transform);
        }
        popup.characterSelect = Obj("CharacterSelect", t);
        popup.characterSlots = new CharacterSlot[2];
        for (int i = 0; i < 2; i++)
        {
            // The two slot buttons are named 1 and 2.
            var slot = Button((i + 1).ToString(), popup.characterSelect.transform);
            var s = slot.transform;
            popup.characterSlots[i] = new CharacterSlot
            {
                buttonScript = slot,
                characterImage = Picture("Character", s),
                name = Label("Name", s),
                bomb = Picture("Bomb", s),
                exclamation = Obj("Exclamation", s),
                bars = Enumerable.Range(0, 4).Select(b => Picture("Bar" + b, s)).ToArray(),
                progress = Obj("Progress", s),
                nrOfCards = Label("Cards", s),
                greenBar = Picture("GreenBar", s)
            };
        }
        popup.characterUpgrade = Obj("CharacterUpgrade", t);
        var u = popup.characterUpgrade.transform;
        popup.glowParticle = Resources.Load<GameObject>("Objects/Glow");
        popup.upgradeedCharacterHolder = Obj("CharacterHolder", u).transform;
        // The Characters Animator gets three 0.3 second states plus a ChangeGem transition into
        // GoCharactersUp.
        popup.characterAnimator = Animate(Obj("Characters", t), Controller()
            .State("GoToUpgrade", 0.3f).State("GoToCharacter", 0.3f).State("GoCharactersUp", 0.3f).Transition("ChangeGem", "GoCharactersUp"));
        popup.upgradeButtonAnimator = Animate(Obj("Glow", Button("UpgradeButton", u).transform), null);
        popup.selectedColors = Sprites("Textures/Gems/Selected", 5);
        popup.normalColors = Sprites("Textures/Gems/Normal", 5);
        // Bomb pictures come from the GameSettings instance instead of being loaded here.
        popup.bombPictures = GameSettings.Instance.bombTextures;
        popup.barTextures = Sprites("Textures/Bars/Bar", 4);
        popup.upgradeBarCharacters = Enumerable.Range(0, 4).Select(i => Picture("Stage" + i, u)).ToArray();
        popup.bombDamageText = Label("BombDamage", u);
        popup.fruitDamageText = Label("FruitDamage", u);
        popup.bombRadius = Label("BombRadius", u);
        popup.nextBombDamageText = Label("NextBombDamage", u);
        popup.nextFruitDamageText = Label("NextFruitDamage", u);
        popup.nextBombRadius = Label("NextBombRadius", u);
        popup.characterName = Label("CharacterName", u);
        popup.priceText = Label("Price", u);
        popup.bgImage = Picture("Bg", t);
        popup.bombFromUpgrades = Picture("BombPicture", u);
        popup.bombDamageImage = Picture("BombDamageIcon", u);
        popup.fruitDamageImage = Picture("FruitDamageIcon", u);
        popup.bombRadiusImage = Picture("BombRadiusIcon", u);
        popup.upgradeParticles = Obj("UpgradeParticles", u);
        popup.lightRay = Obj("LightRay", t);
        popup.barUpgradesHolder = Obj("UpgradePips", u).transform;
        // Twenty Pip children under UpgradePips, built with no component of their own.
        for (int i = 0; i < 20; i++) Obj("Pip" + i, popup.barUpgradesHolder);
        return go;
    }

    #endregion

    #region Scenes

    /// <summary>
    /// Runs on every scene load, after the scene has loaded. Main Camera, EventSystem and Canvas
    /// are made for every scene, including names the switch does not know.
    /// </summary>
    private static void Build(Scene scene, LoadSceneMode mode)
    {
        var camera = Obj("Main Camera").AddComponent<Camera>();
        // Tagged MainCamera so that Camera.main finds it; Host's board-touch commands convert cell
        // positions through Camera.main.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        // Host's press command builds its pointer data from EventSystem.current, which needs an
        // EventSystem in the scene.
        Obj("EventSystem").AddComponent<EventSystem>();
        var canvas = Obj("Canvas").transform;
        // Names must match exactly as written, AdvanncedTestSave included; Host's scene command
        // passes its word straight to LoadScene.
        switch (scene.name)
        {
            case "Game": Game(canvas); break;
            case "Map": Map(canvas); break;
            case "MainScene": MainScene(); break;
            case "TestSave": TestSave(canvas); break;
            case "AdvanncedTestSave": AdvancedTestSave(canvas); break;
        }
        // Added last, so the FPS counter is under the canvas in every scene.
        Add<HUDFPS>("FPS", canvas);
    }

    private static void Game(Transform canvas)
    {
        // LevelManager and the three components it references share one Level object; Host reads
        // the board matrix through LevelManager's ObjectsManager.
        var level = Obj(AllModels.Level.ToString());
        var levelManager = level.AddComponent<LevelManager>();
        levelManager.ProcessUserInputRef = level.AddComponent<ProcessUserInput>();
        levelManager.ObjectsManager = level.AddComponent<ObjectManager>();
        levelManager.AnimationManagerRef = level.AddComponent<AnimationManager>();

        var top = Obj("TopPart");
        top.transform.position = new Vector3(0f, 5f, 0f);
        var topPart = top.AddComponent<TopPartThumbleJungle>();
        topPart.animator = Animate(top, null);
        topPart.animals = Enumerable.Range(0, 5).Select(i => Add<SpriteRenderer>("Animal_" + i, top.transform)).ToArray();
        topPart.enemies = Enumerable.Range(0, 3).Select(i =>
        {
            // Enemies start inactive, each with three inactive Damage children; Host's screen
            // counts active ones to report damage stages shown.
            var enemy = Obj("Enemy_" + i, top.transform, false).AddComponent<EnemyScript>();
            enemy.intermediaryStates = Enumerable.Range(0, 3).Select(k => Obj("Damage" + k, enemy.transform, false)).ToArray();
            return enemy;
        }).ToArray();
        levelManager.TopPartController = topPart;
        for (int i = 0; i < 5; i++) Add<SpriteRenderer>("AnimalBomb" + i, top.transform);

        var ui = Obj("InGameInterface", canvas);
        ui.AddComponent<CanvasGroup>();
        Animate(ui, null);
        var hud = ui.AddComponent<InGameInterfaceController>();
        levelManager.inGameInterfaceController = hud;
        var u = ui.transform;
        hud.iminityFruit = Picture("Fruit", Obj("Resistant", u).transform);
        hud.damageFruit = Picture("Fruit", Obj("Weak", u).transform);
        var bar = Obj("LifeBar", u).transform;
        hud.currentDamage = Label("EnemyLife", bar);
        hud.lifeBar = Picture("Bar", bar);
        hud.lifeBarOver = Picture("BarOver", bar);
        // The Goal element starts inactive under Goals and has its own Animator, text and image
        // with a Bifa child.
        hud.goalElement = Obj("Goal", Obj("Goals", u).transform, false);
        Animate(hud.goalElement, null);
        Label("Text", hud.goalElement.transform);
        Obj("Bifa", Picture("Image", hud.goalElement.transform).transform);
        hud.nrOfMovesText = Label("Moves", u);
        hud.pauseButton = Button(AllButtons.MenuButton_InGameInterface.ToString(), u).gameObject;
        hud.goalType = Sprites("Textures/Goals/Goal", 5);
        hud.colors = Sprites("Textures/Gems/Normal", 5);
        hud.enemies = Sprites("Textures/Enemies/Enemy", 3);
        for (int i = 0; i < 4; i++)
        {
            var booster = Button("Booster_" + i, u).gameObject;
            BoosterButton(booster, Label("Count", Obj("Counter", booster.transform).transform));
        }
        for (int i = 0; i < 5; i++) Button("Change_" + i, u);

        var intro = Obj("Intro", u);
        intro.AddComponent<MyButton>();
        // Intro lasts 5 seconds and names IntroEnd, and a Clicked transition also leads to
        // IntroEnd; Host's screen prints the Intro animator's current state.
        var introAnimations = Controller().State("Intro", 5f, "IntroEnd").State("IntroEnd", 0f).Transition("Clicked", "IntroEnd");
        introAnimations.defaultState = "Intro";
        intro.AddComponent<Intro>().anim = Animate(intro, introAnimations);
    }

    private static void Map(Transform canvas)
    {
        var map = Obj(GUIInterfaceNames.MapInterface.ToString(), canvas);
        map.AddComponent<MapEnergyScript>().energyText = Label("Energy", map.transform);
        // Instantiated from the same path that RegisterPrefabs registers for TopInterface, then
        // placed under the canvas with its local transform kept.
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Interfaces/TopInterface")).transform.SetParent(canvas, false);
    }

    /// <summary>
    /// Unlike the other scenes, Background and Logo are made at the root, not under the canvas.
    /// </summary>
    private static void MainScene()
    {
        var background = Obj("Background");
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<ScaleObject>().scaleType = ScaleType.Both;
        var sort = background.AddComponent<SortLayer>();
        sort.sortingLayerName = "Background";
        sort.orderInLayer = -1;
        var logo = Obj("Logo");
        logo.AddComponent<SpriteRenderer>();
        var order = logo.AddComponent<SetObjectOrder>();
        order.sortingLayerName = "UI";
        order.orderInLayer = 5;
    }

    /// <summary>
    /// Wraps the action in a listener on a new button, so Host's press command on that button's
    /// name calls the action.
    /// </summary>
    private static MyButton Action(string name, Transform parent, Action action)
    {
        var button = Button(name, parent);
        button.onClick.AddListener(() => action());
        return button;
    }

    private static void TestSave(Transform canvas)
    {
        var go = Obj("TestSave", canvas);
        var t = go.transform;
        var save = go.AddComponent<TestSave>();
        // Field names double as object names, so Host's type, toggle and slide commands reach
        // them, as in type RandomText hello.
        save.randomText = Add<InputField>("RandomText", t);
        save.showVideo = Add<Toggle>("ShowVideo", t);
        save.musicVolume = Add<Slider>("MusicVolume", t);
        save.currentLevel = Add<InputField>("CurrentLevel", t);
        Action("Save", t, save.SaveGameValues);
        Action("Load", t, save.LoadGameValues);
        Action("Clear", t, save.Clear);
    }

    private static void AdvancedTestSave(Transform canvas)
    {
        var go = Obj("AdvanncedTestSave", canvas);
        var t = go.transform;
        var save = go.AddComponent<AdvanncedTestSave>();
        save.username = Add<InputField>("Username", t);
        // Two level rows, each a Completed toggle and a Time label with index 0 or 1.
        save.levels = Enumerable.Range(0, 2).Select(i => new EditorLevelComponents
        {
            completed = Add<Toggle>("Completed" + i, t),
            time = Label("Time" + i, t)
        }).ToArray();
        Action("Save", t, save.SaveProfile);
        Action("Load", t, save.LoadProfile);
        Action("Clear", t, save.Clear);
        // A foreach variable is new on each pass, so Profile1 calls ButtonClicked with Profile1
        // and Profile2 with Profile2.
        foreach (string profile in new[] { "Profile1", "Profile2" }) Action(profile, t, () => save.ButtonClicked(profile));
        for (int i = 0; i < 2; i++)
        {
            // A copy per pass; capturing i itself would make both buttons call SetTime(2), the
            // value i has after the loop.
            int index = i;
            Action("SetTime" + i, t, () => save.SetTime(index));
        }
    }

    #endregion
}
