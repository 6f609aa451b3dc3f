/*
 * Turns touches on a grid of level objects into a chain of same-coloured gems, bomb and booster
 * previews, and the release outcome reported to the level manager. EnableUserInput subscribes
 * BeginTouch and EndTouch. BeginTouch then subscribes DiamondPressed, or ActivateBooster while a
 * booster is selected, so presses count only during a touch. Each press grows or shrinks
 * diamondChain, opens colliders on matching neighbours, rebuilds the bomb blast preview in
 * diamondsAffectedByBomb and bombMarkers, and sends a score preview. On release, EndTouch accepts
 * or rejects the move, and an accepted move disables input and plays MakePickAnimations.
 * EnableSelection switches on a tutorial mode that limits presses to a fixed list of cells.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProcessUserInput : MonoBehaviour {
    /// <summary>
    /// Cached service references. Each is filled on first read by the matching property below and
    /// then reused.
    /// </summary>
    private ObjectManager objectManager;
    private BombsManager bombsManager;
    private AnimationManager animManager;
    private GameObject[][] levelMatrix;
    private GameStatusTracker gameStatus;
    private int[][] horizontalLevelWalls;
    private int[][] verticalLevelWalls;
    private SoundLoaderManager soundManager;
    /// <summary>
    /// Zero means not loaded yet, so SpecialObjectsValue keeps re-reading GameStatus while the
    /// stored value is 0.
    /// </summary>
    private int specialObjectsValue;

    /// <summary>
    /// Tutorial mode, set by EnableSelection and cleared by DisableTutorial. While set, colliders
    /// open only on activeDiamonds, objects are not dimmed or brightened, and EndTouch checks the
    /// chain order.
    /// </summary>
    private bool selectionEnabled;
    /// <summary>
    /// Guards the event subscriptions so EnableUserInput and DisableUserInput never add or remove
    /// handlers twice.
    /// </summary>
    private bool inputIsEnabled;
    /// <summary>
    /// Makes InitialPressAction fire only on the first press of each touch. EndTouch clears it.
    /// </summary>
    private bool isFirstTouch;
    /// <summary>
    /// Tutorial bookkeeping. EnableSelection sets these values and StartTutorialAgain reads them.
    /// </summary>
    private int animationIndex;
    private int nrOfAnimations;
    private int currentAnimation;
    /// <summary>
    /// True while a chain starts with a bomb. bombsCombined becomes true when the second chain
    /// element is also a bomb, and it blocks any further additions.
    /// </summary>
    private bool canCombineBombs;
    private bool bombsCombined;
    /// <summary>
    /// Seconds since the last touch began, used by Update to time the solution hint.
    /// </summary>
    private float totalTime;
    /// <summary>
    /// Set on release so that running StartChainAnimation coroutines stop playing idle animations.
    /// </summary>
    private bool endTouch;
    /// <summary>
    /// Set through SelectBooster. It is cleared by EnableUserInput, and by ActivateBooster when the
    /// booster hits nothing.
    /// </summary>
    private bool boosterIsSelected;
    /// <summary>
    /// Lets EndTouch accept a move that is shorter than the minimum chain, after a booster has hit
    /// at least one gem.
    /// </summary>
    private bool boosterActivated;
    /// <summary>
    /// While true, EnableUserInput does nothing. Only Enable clears it.
    /// </summary>
    private bool dontEnable;
        
    /// <summary>
    /// Gems in selection order, with the most recent gem last. Connector k joins diamondChain[k]
    /// and diamondChain[k+1], so there is one connector fewer than there are gems.
    /// </summary>
    private List<GameObject> diamondChain = new List<GameObject>();
    private List<GameObject> chainConnections = new List<GameObject>();

    /// <summary>
    /// Cells reached by a bomb pattern that are not in the chain. Each cell appears at most once.
    /// </summary>
    private List<LevelObject> diamondsAffectedByBomb = new List<LevelObject>();
    /// <summary>
    /// Tutorial cells in the order the chain must follow.
    /// </summary>
    private List<GameObject> activeDiamonds = new List<GameObject>();
    /// <summary>
    /// Marker objects from MakeBombAnimation, one for each cell a pattern reaches, chain cells
    /// included.
    /// </summary>
    private List<GameObject> bombMarkers = new List<GameObject>();
    /// <summary>
    /// Seconds without a new touch before the solution hint is shown again.
    /// </summary>
    private float originalTime = 5f;
    private bool showSolution = true;

    #region Properties

    /// <summary>
    /// Lazy lookup of the level's object manager, cached after the first read.
    /// </summary>
    private ObjectManager ObjectManagerRef {
        get {
            if (objectManager == null) {
                objectManager = Singleton<LevelManager>.Instance.ObjectsManager;
            }
            return objectManager;
        }
    }
    private BombsManager BombsManagerRef {
        get {
            if (bombsManager == null) {
                bombsManager = Singleton<LevelManager>.Instance.BombsManagerRef;
            }
            return bombsManager;
        }
    }
    private AnimationManager AnimationManagerRef {
        get {
            if (animManager == null) {
                animManager = Singleton<LevelManager>.Instance.AnimationManagerRef;
            }
            return animManager;
        }
    }
    /// <summary>
    /// The grid is indexed [row][column] throughout, as ActivateColliders and the bomb pattern code
    /// show.
    /// </summary>
    private GameObject[][] LevelMatrix {
        get {
            if (levelMatrix == null) {
                levelMatrix = Singleton<LevelManager>.Instance.ObjectsManager.levelMatrix;
            }
            return levelMatrix;
        }
    }
    /// <summary>
    /// Any exception while reading GameManager is swallowed, so this can return null and leave the
    /// cache empty for a later retry.
    /// </summary>
    private GameStatusTracker GameStatus {
        get {
            if (gameStatus == null) {
                try {
                    gameStatus = Singleton<GameManager>.Instance.GameStatus;
                } catch {
                }
            }
            return gameStatus;
        }
    }
    private int[][] HorizontalLevelWalls {
        get {
            if (horizontalLevelWalls == null) {
                horizontalLevelWalls = Singleton<GameManager>.Instance.GameStatus.HorizontalLevelWalls;
            }
            return horizontalLevelWalls;
        }
    }
    private int[][] VerticalLevelWalls {
        get {
            if (verticalLevelWalls == null) {
                verticalLevelWalls = Singleton<GameManager>.Instance.GameStatus.VerticalLevelWalls;
            }
            return verticalLevelWalls;
        }
    }
    private SoundLoaderManager SoundManager {
        get {
            if (soundManager == null) {
                soundManager = Singleton<GameManager>.Instance.SoundLoader;
            }
            return soundManager;
        }
    }
    /// <summary>
    /// Object types from this value upward are special objects. Most of the methods below skip them
    /// for colliders, dimming and idle animations.
    /// </summary>
    private int SpecialObjectsValue {
        get {
            if (specialObjectsValue == 0) {
                specialObjectsValue = Singleton<GameManager>.Instance.GameStatus.specialObjectsValue;
            }
            return specialObjectsValue;
        }
    }
    /// <summary>
    /// Stored in GameStatus. EndTouch needs a chain longer than this value, so the default of 2
    /// means at least three gems.
    /// </summary>
    private int minChainDimension {
        get {
            return GameStatus.minChainDimension;
        }
        set {
            GameStatus.minChainDimension = value;
        }
    }
    /// <summary>
    /// Chain members are given minColliderSize when added and maxColliderSize when removed or
    /// released.
    /// </summary>
    Vector3 minColliderSize {
        get {
            return Singleton<GameManager>.Instance.GameStatus.minColliderSize;
        }
    }
    Vector3 maxColliderSize {
        get {
            return Singleton<GameManager>.Instance.GameStatus.maxColliderSize;
        }
    }

    #endregion

    /// <summary>
    /// Shows the hint every originalTime seconds. BeginTouch resets totalTime, so the hint appears
    /// only after 5 seconds without a new touch. If input is off when the timer expires, the timer
    /// resets and no hint is shown.
    /// </summary>
    private void Update() {
        if (showSolution) {
            totalTime += Time.deltaTime;
            if (totalTime > originalTime) {
                if (inputIsEnabled) {
                    ObjectManagerRef.ShowSolution();
                }
                totalTime = 0f;
            }
        }
    }

    //Idle Animation
    public void StopShowingSolution() {
        showSolution = false;
    }

    /// <summary>
    /// Turns input off and keeps it off, even if other code calls EnableUserInput, until Enable is
    /// called.
    /// </summary>
    public void DontEnable() {
        dontEnable = true;
        DisableUserInput();
    }

    public void Enable() {
        dontEnable = false;
        EnableUserInput();
    }

    /// <summary>
    /// Waits briefly, then gives one random non-special cell an idle animation if no chain is in
    /// progress. It repeats by starting itself again by name, which is what allows
    /// StopCoroutine("IdleAnimation") in OnDestroy to end the loop.
    /// </summary>
    IEnumerator IdleAnimation() {
        float time = Random.Range(1, 2);
        float currentTime = 0;

        while (currentTime < time) {
            currentTime += Time.deltaTime;
            yield return null;
        }

        Debug.Log("idle animation");

        if (diamondChain.Count == 0) {
            // The integer overload of Random.Range excludes its upper bound, so x and y are always
            // valid indices.
            int x = Random.Range(0, LevelMatrix.Length);
            int y = Random.Range(0, LevelMatrix[x].Length);

            if (LevelMatrix[x][y] != null)
                if (LevelMatrix[x][y].GetComponent<LevelObject>().type < GameStatus.specialObjectsValue) {
                    AnimationManagerRef.MakeIdleAnimation(LevelMatrix[x][y], Random.Range(1, 3));
                }
        }
        Debug.Log("START C");
        StartCoroutine("IdleAnimation");
    }

    //Toggle Input
    public void EnableUserInput() {
        boosterIsSelected = false;
        if (!inputIsEnabled && !dontEnable) {
            UserInputManager.SetInputCamera(CameraManager.SceneCamera);

            // DiamondPressed is deliberately not subscribed here. BeginTouch adds it, so presses
            // that arrive outside a touch are ignored.
            UserInputManager.onBeginScreenTouch += BeginTouch;
            UserInputManager.onEndScreenTouch += EndTouch;

            inputIsEnabled = true;
        }
    }

    /// <summary>
    /// Removes the press handler as well as the touch handlers, so a chain cannot grow while input
    /// is off.
    /// </summary>
    public void DisableUserInput() {
        if (inputIsEnabled) {
            UserInputManager.onButtonPressed -= DiamondPressed;

            UserInputManager.onBeginScreenTouch -= BeginTouch;
            UserInputManager.onEndScreenTouch -= EndTouch;
            inputIsEnabled = false;
        }
    }

    #region Touch Actions

    /// <summary>
    /// Delegates allow the same handler to be added more than once, so each handler is removed
    /// before it is added. This keeps exactly one subscription no matter how many touches begin.
    /// </summary>
    private void BeginTouch() {
        if (!boosterIsSelected) {
            totalTime = 0;
            endTouch = false;
            UserInputManager.onButtonPressed -= ActivateBooster;
            UserInputManager.onButtonPressed -= DiamondPressed;
            UserInputManager.onButtonPressed += DiamondPressed;
            // Clears AnimationManager's per-column flags at the start of every ordinary touch.
            for (int i = 0; i < AnimationManager.uniqueColumns.Length; i++) {
                AnimationManager.uniqueColumns[i] = false;
            }
        } else {
            UserInputManager.onButtonPressed -= ActivateBooster;
            UserInputManager.onButtonPressed += ActivateBooster;
        }
    }

    /// <summary>
    /// A one-shot handler. It unsubscribes itself first, so each touch applies the booster to at
    /// most one object. Only objects whose name contains "cub" are used.
    /// </summary>
    private void ActivateBooster(GameObject button) {
        UserInputManager.onButtonPressed -= ActivateBooster;
        if (button.name.Contains("cub")) {
            TutorialManager.TriggerInterfaceTutorialDone();
            Singleton<LevelManager>.Instance.inGameInterfaceController.BombUsed(GameStatus.boosterIndex);
            // Fills diamondChain and diamondsAffectedByBomb by reference.
            ObjectManagerRef.GetBoosterAffectedDiamonds(button, ref diamondChain, ref diamondsAffectedByBomb);
            Debug.Log("DIAMOND AFFECTED BY BOMB " + diamondsAffectedByBomb.Count);
            // If nothing was hit, the booster is deselected, so the next BeginTouch goes back to
            // normal chaining.
            if (diamondChain.Count == 0) {
                boosterIsSelected = false;
            }
            if (diamondChain.Count >= 1)
                boosterActivated = true;

            Debug.Log(GameStatus.boosterIndex);
            // Booster index 0 puts a marker on every chain gem and every affected gem. Because
            // boosterIsSelected is still true when the booster hit something, the
            // ResetBombInfluence call inside ComputeBombInfluence keeps these markers and the
            // affected list.
            if (GameStatus.boosterIndex == 0) {
                for (int i = 0; i < diamondChain.Count; i++) {
                    bombMarkers.Add(AnimationManagerRef.MakeBombAnimation(diamondChain[i].transform.position));
                }
                for (int i = 0; i < diamondsAffectedByBomb.Count; i++) {
                    bombMarkers.Add(AnimationManagerRef.MakeBombAnimation(diamondsAffectedByBomb[i].transform.position));
                }
            }
            Debug.Log("cercuri adaugate" + bombMarkers.Count);
            ComputeBombInfluence();
            CalculateScore();
        }
    }

    /// <summary>
    /// The press is applied before the first-press notification, which receives the type of the
    /// first object pressed in the touch.
    /// </summary>
    private void DiamondPressed(GameObject diamond) {
        MakeDiamondPressedAction(diamond);
        if (!isFirstTouch) {
            isFirstTouch = true;
            Singleton<LevelManager>.Instance.InitialPressAction(diamond.GetComponent<LevelObject>().type);
        }
    }

    /// <summary>
    /// Ignores objects without "cub" in their name, but still sends a score preview for them.
    /// </summary>
    private void MakeDiamondPressedAction(GameObject gem) {
        if (gem.name.Contains("cub")) {
            int currentCol = gem.GetComponent<LevelObject>().column;
            int currentRow = gem.GetComponent<LevelObject>().row;
            bool isAlreadyInChain = false;
            // Pressing a chain member only has an effect when it is the second-to-last gem, which
            // undoes the last step. With a one-gem chain, Count - 2 is -1 and the indexer throws,
            // and the catch turns that into no action.
            for (int i = 0; i < diamondChain.Count; i++) {
                if (diamondChain[i] == gem) {
                    isAlreadyInChain = true;
                    try {
                        if (gem == diamondChain[diamondChain.Count - 2]) {
                            RemoveFromChain();
                            ActivateColliders(currentCol, currentRow, gem.GetComponent<LevelObject>().gemColor);
                        }
                    } catch {
                    }
                    break;
                }
            }
            // After two bombs combine, the chain is fixed at two elements.
            if (!isAlreadyInChain && !bombsCombined) {
                AddToChain(gem);
                ActivateColliders(currentCol, currentRow, gem.GetComponent<LevelObject>().gemColor);
            }
            // ActivateColliders has just enabled the pressed gem's own collider, since it lies in
            // its own 3x3 area and matches its own colour. Disabling it afterwards stops the same
            // gem from raising another press.
            gem.GetComponent<Collider>().enabled = false;
        }
        CalculateScore();
    }

    private void CalculateScore() {
        // Preview of the move sent to the level manager. A chain gem on a bonus cell counts sand
        // damage 2, otherwise 1; gems hit by bombs always count 1. Bomb level is filled in only for
        // bombs.
        GemsOnBoard[] chainGems = new GemsOnBoard[diamondChain.Count];
        for (int i = 0; i < diamondChain.Count; i++) {
            chainGems[i].type = diamondChain[i].GetComponent<LevelObject>().type;
            if (chainGems[i].type >= (int)GemObjects.Bomb1 && chainGems[i].type <= (int)GemObjects.Bomb5) {
                chainGems[i].bomblevel = GameStatus.GetBombLevel((int)diamondChain[i].GetComponent<LevelBomb>().bomb.color, diamondChain[i].GetComponent<LevelBomb>().bomb.type);
            }
            if (ObjectManagerRef.HasBonus(diamondChain[i].GetComponent<LevelObject>().row, diamondChain[i].GetComponent<LevelObject>().column)) {
                chainGems[i].sandBonusDamage = 2;
            } else {
                chainGems[i].sandBonusDamage = 1;
            }
        }

        GemsOnBoard[] bombHitGems = new GemsOnBoard[diamondsAffectedByBomb.Count];
        for (int i = 0; i < diamondsAffectedByBomb.Count; i++) {

            if (diamondsAffectedByBomb[i].type >= (int)GemObjects.Bomb1 && diamondsAffectedByBomb[i].type <= (int)GemObjects.Bomb5) {
                bombHitGems[i].bomblevel = GameStatus.GetBombLevel((int)diamondsAffectedByBomb[i].GetComponent<LevelBomb>().bomb.color, diamondsAffectedByBomb[i].GetComponent<LevelBomb>().bomb.type);
            }
            bombHitGems[i].type = diamondsAffectedByBomb[i].type;
            bombHitGems[i].sandBonusDamage = 1;
        }

        Singleton<LevelManager>.Instance.DuringMoveAction(chainGems, bombHitGems);
    }

    /// <summary>
    /// Removing DiamondPressed first means slides after release cannot change the chain being
    /// judged.
    /// </summary>
    private void EndTouch() {
        endTouch = true;
        UserInputManager.onButtonPressed -= DiamondPressed;
        // Example with minChainDimension 2: three gems pass, two gems fail unless they are two
        // combined bombs or a booster hit something.
        if (diamondChain.Count > minChainDimension || bombsCombined) {
            if (selectionEnabled) {
                bool found = true;
                // In tutorial mode, chains of more than four gems must match activeDiamonds
                // element by element. Shorter tutorial chains are accepted without the order
                // check.
                if (diamondChain.Count > 4) {
                    for (int i = 0; i < diamondChain.Count; i++) {
                        if (diamondChain[i] != activeDiamonds[i]) {
                            found = false;
                        }
                    }
                }
                if (found) {
                    CorrectSelection();
                } else {
                    WrongSelection();
                }
            } else {
                CorrectSelection();
            }
        } else if (boosterActivated) {
            CorrectSelection();
        } else {
            WrongSelection();
        }
        isFirstTouch = false;
        boosterActivated = false;
    }

    /// <summary>
    /// Bomb colours are restored first. The reported count is chain gems plus bomb-hit cells, and
    /// input is disabled before the pick animation starts so that no new touch can begin during it.
    /// </summary>
    private void CorrectSelection() {
        ResetBombColor();
        Singleton<LevelManager>.Instance.OnReleaseAction(true, diamondChain.Count + diamondsAffectedByBomb.Count, default(Vector3)); // SELECT THIS TO ADD SCORE
        DisableUserInput();
        StartCoroutine(MakePickAnimations());
        // DisableTutorial runs before the loop below, which clears selectionEnabled so that
        // ActivateObject can restore full opacity on every cell.
        if (selectionEnabled) {
            DisableTutorial();
        }

        for (int i = 0; i < LevelMatrix.Length; i++) {
            for (int j = 0; j < LevelMatrix[0].Length; j++) {
                ActivateObject(LevelMatrix[i][j]);
            }
        }
    }

    /// <summary>
    /// Reports a failed move with zero gems, then clears the chain with deselect effects.
    /// </summary>
    private void WrongSelection() {
        Singleton<LevelManager>.Instance.OnReleaseAction(false, 0, default(Vector3));
        ResetOnRelease(false);
    }

    #endregion

    #region Chain Animation

    IEnumerator MakePickAnimations() {
        int i = 0;
        bool generateBomb = false;
        // Goes backwards because markers are removed during the loop. Markers that sit on neither
        // a chain gem nor a bomb-hit gem below Unmovable1 are dropped before the collect
        // animation starts.
        for (int j = bombMarkers.Count - 1; j >= 0; j--) {
            bool keepMarker = false;
            for (int k = 0; k < diamondsAffectedByBomb.Count; k++) {
                if (bombMarkers[j].transform.position == diamondsAffectedByBomb[k].transform.position && diamondsAffectedByBomb[k].type < (int)GemObjects.Unmovable1) {
                    keepMarker = true;
                }
            }
            for (int k = 0; k < diamondChain.Count; k++) {
                if (bombMarkers[j].transform.position == diamondChain[k].transform.position) {
                    keepMarker = true;
                }
            }
            if (!keepMarker) {
                Destroy(bombMarkers[j]);
                bombMarkers.RemoveAt(j);
            }
        }
        // Chain gems are collected one at a time, with nextObjectDelay between them. Each gem
        // except the last also destroys the oldest connector, keeping the connectors in step with
        // the gems.
        while (i < diamondChain.Count) {
            if (!boosterIsSelected) {
                // Example with gemsForGenerateBomb 5: at i == 4, the fifth gem's colour is checked
                // in SelectedBombs, and a value of 0 or more marks the move as making a bomb. This
                // check is skipped while a booster is selected.
                if (i + 1 == GameStatus.gemsForGenerateBomb && GameStatus.SelectedBombs[diamondChain[i].GetComponent<LevelObject>().gemColor] >= 0) {
                    generateBomb = true;
                }
            }
            ObjectManagerRef.UpdateDestroyableItems(diamondChain[i].GetComponent<LevelObject>().row, diamondChain[i].GetComponent<LevelObject>().column, false);
            if (i != diamondChain.Count - 1) {
                if (chainConnections.Count > 0) {
                    Destroy(chainConnections[0]);
                    chainConnections.RemoveAt(0);
                }
                AnimationManagerRef.CollectObjectAnimation(diamondChain[i], diamondChain[i].GetComponent<LevelObject>().gemColor);
            } else if (!generateBomb){
                AnimationManagerRef.CollectObjectAnimation(diamondChain[i], diamondChain[i].GetComponent<LevelObject>().gemColor);                
            }

            for (int j = 0; j < bombMarkers.Count; j++) {
                if (bombMarkers[j].transform.position == diamondChain[i].transform.position) {
                    Destroy(bombMarkers[j]);
                    bombMarkers.RemoveAt(j);
                    break;
                }
            }
            // A gem on a bonus cell reports value 2 and any other gem reports 1, matching
            // sandBonusDamage in CalculateScore.
            if (ObjectManagerRef.HasBonus(diamondChain[i].GetComponent<LevelObject>().row, diamondChain[i].GetComponent<LevelObject>().column)) {
                StartCoroutine(ObjIsUp(GameSettings.Instance.objectsGoTo3DSpaceTime, diamondChain[i].GetComponent<LevelObject>().gemColor, 2));
            } else {
                StartCoroutine(ObjIsUp(GameSettings.Instance.objectsGoTo3DSpaceTime, diamondChain[i].GetComponent<LevelObject>().gemColor, 1));
            }
            i++;
            yield return new WaitForSeconds(GameSettings.Instance.nextObjectDelay);
        }
        // Runs after the loop, so i points at the last chain gem.
        i = diamondChain.Count - 1;
        if (generateBomb) {
            AnimationManagerRef.GenerateBombAnimation(diamondChain[i]);
            ObjectManagerRef.AddBomb(diamondChain[i].GetComponent<LevelObject>().gemColor, diamondChain[i].GetComponent<LevelObject>().row, diamondChain[i].GetComponent<LevelObject>().column);
        }

        i = 0;
        while (i < diamondsAffectedByBomb.Count) {
            // Only gems and bombs play the explosion and collect animations, but every affected
            // cell still goes to UpdateDestroyableItems.
            if (diamondsAffectedByBomb[i].type < GameStatus.specialObjectsValue) {
                SoundManager.AddFxSound(SoundNames.BombExploded, false);
                AnimationManagerRef.CollectObjectAnimation(diamondsAffectedByBomb[i].gameObject, diamondsAffectedByBomb[i].GetComponent<LevelObject>().gemColor);
                AnimationManagerRef.GemCollectedWithBombAnimation(diamondsAffectedByBomb[i].gameObject);
            }
            for (int j = 0; j < bombMarkers.Count; j++) {
                if (bombMarkers[j].transform.position == diamondsAffectedByBomb[i].transform.position) {
                    Destroy(bombMarkers[j]);
                    bombMarkers.RemoveAt(j);
                    break;
                }
            }
            // Chain gems are passed false here and bomb-hit cells true, so ObjectManager can tell
            // the two kinds apart.
            ObjectManagerRef.UpdateDestroyableItems(diamondsAffectedByBomb[i].row, diamondsAffectedByBomb[i].column, true);
            if (ObjectManagerRef.HasBonus(diamondsAffectedByBomb[i].GetComponent<LevelObject>().row, diamondsAffectedByBomb[i].GetComponent<LevelObject>().column)) {
                StartCoroutine(ObjIsUp(GameSettings.Instance.objectsGoTo3DSpaceTime, diamondsAffectedByBomb[i].GetComponent<LevelObject>().gemColor, 2));
            } else {
                StartCoroutine(ObjIsUp(GameSettings.Instance.objectsGoTo3DSpaceTime, diamondsAffectedByBomb[i].GetComponent<LevelObject>().gemColor, 1));
            }
            i++;
            yield return new WaitForSeconds(GameSettings.Instance.nextObjectDelay);
        }
    }

    /// <summary>
    /// Delays the collect report by the given time. Several of these run at once, one for each
    /// collected cell.
    /// </summary>
    IEnumerator ObjIsUp(float time, int type, int value) {
        yield return new WaitForSeconds(time);
        Singleton<LevelManager>.Instance.GemCollected(type, value);
    }

    #endregion

    #region Colliders

    /// <summary>
    /// Scans the whole grid, taking every row's width from row 0. Example for the last gem at row
    /// 2, column 3: rows 1 to 3 and columns 2 to 4 are candidates, and a candidate opens only if it
    /// has the same colour and no wall lies between it and the gem. Every other collider closes,
    /// but objects of the same colour elsewhere stay fully visible.
    /// </summary>
    private void ActivateColliders(int currentCol, int currentRow, int color) {
        for (int i = 0; i < LevelMatrix.Length; i++) {
            for (int j = 0; j < LevelMatrix[0].Length; j++) {
                if (j >= (currentCol - 1) && j <= (currentCol + 1) && i >= (currentRow - 1) && i <= (currentRow + 1)) {
                    // HasWall takes the two cells as column, row then column, row.
                    if (LevelMatrix[i][j].GetComponent<LevelObject>().gemColor == color && !ObjectManagerRef.HasWall(currentCol, currentRow, j, i)) {
                        ActivateCollider(LevelMatrix[i][j]);
                        ActivateObject(LevelMatrix[i][j]);
                    } else {
                        DeactivateCollider(LevelMatrix[i][j]);
                    }
                } else {
                    DeactivateCollider(LevelMatrix[i][j]);
                    if (LevelMatrix[i][j].GetComponent<LevelObject>().gemColor == color) {
                        ActivateObject(LevelMatrix[i][j]);
                    }
                }
            }
        }
    }
    #endregion

    #region Connection and Diamond Chain

    /// <summary>
    /// Plays the in-chain idle animation on each chain member, one every 0.1 seconds. Count is
    /// checked again after each wait because the chain can shrink in the meantime. Every add or
    /// remove starts a new run, so several runs can overlap.
    /// </summary>
    IEnumerator StartChainAnimation() {
        int i = 0;
        while (i < diamondChain.Count) {
            yield return new WaitForSeconds(0.1f);
            if (i < diamondChain.Count && !endTouch) {
                AnimationManagerRef.GemInChainIdleAnimation(diamondChain[i], diamondChain.Count);
            }
            i++;
        }
    }

    /// <summary>
    /// The collider shrinks to minColliderSize on joining the chain, and RemoveFromChain and
    /// ResetOnRelease set it back to maxColliderSize.
    /// </summary>
    private void AddToChain(GameObject diamond) {
        diamond.GetComponent<BoxCollider>().size = minColliderSize;
        diamondChain.Add(diamond);
        StartCoroutine(StartChainAnimation());
        SoundManager.AddFxSound(SoundNames.DiamondSelectIn, false);
        AnimationManagerRef.SelectObjectAnimation(diamond);
        if (diamondChain.Count > 1) {
            // Marks the newest gem when the chain reaches gemsForGenerateBomb and the first gem's
            // colour has a selected bomb. This is the same condition MakePickAnimations uses to
            // make a bomb.
            if (diamondChain.Count == GameStatus.gemsForGenerateBomb && GameStatus.SelectedBombs[diamondChain[0].GetComponent<LevelObject>().gemColor] >= 0) {
                AnimationManagerRef.MakeFifthElementAnimation(diamondChain[diamondChain.Count - 1]);
            }
            // The oblique connector is used only when both row and column change, that is, for
            // diagonal steps.
            if (diamondChain[diamondChain.Count - 2].GetComponent<LevelObject>().row != diamondChain[diamondChain.Count - 1].GetComponent<LevelObject>().row && diamondChain[diamondChain.Count - 2].GetComponent<LevelObject>().column != diamondChain[diamondChain.Count - 1].GetComponent<LevelObject>().column) {
                AddConector(GameSettings.Instance.obliqueChain);
            } else {
                AddConector(GameSettings.Instance.horizontalChain);
            }
        }

        // A chain that starts with a bomb recolours every bomb on the board to that bomb's colour.
        // Since ActivateColliders compares colours, other bombs can then be linked to it.
        if (diamondChain.Count == 1) {
            if (diamond.GetComponent<LevelObject>().type >= (int)GemObjects.Bomb1 && diamond.GetComponent<LevelObject>().type <= (int)GemObjects.Bomb5) {
                ChangeBombColor(diamond.GetComponent<LevelObject>().gemColor);
                canCombineBombs = true;
                bombsCombined = false;
            }
        } else if (diamondChain.Count == 2 && canCombineBombs) {
            if (diamond.GetComponent<LevelObject>().type >= (int)GemObjects.Bomb1 && diamond.GetComponent<LevelObject>().type <= (int)GemObjects.Bomb5) {
                bombsCombined = true;
                ChangeBombColor(10, diamondChain);
            } else {
                ResetBombColor();
            }
        }

        ComputeBombInfluence();
    }

    /// <summary>
    /// A bomb's colour is taken back from its type modulo 10. bombsCombined is cleared only if the
    /// grid holds at least one bomb, while canCombineBombs is always cleared.
    /// </summary>
    void ResetBombColor() {
        canCombineBombs = false;
        for (int i = 0; i < LevelMatrix.Length; i++) {
            for (int j = 0; j < LevelMatrix[0].Length; j++) {
                if (LevelMatrix[i][j].GetComponent<LevelObject>().type >= (int)GemObjects.Bomb1 && LevelMatrix[i][j].GetComponent<LevelObject>().type <= (int)GemObjects.Bomb5) {
                    LevelMatrix[i][j].GetComponent<LevelObject>().gemColor = LevelMatrix[i][j].GetComponent<LevelObject>().type % 10;
                    bombsCombined = false;
                }
            }
        }
    }

    /// <summary>
    /// Recolours every bomb in the grid except those listed in excludeList. A null excludeList
    /// recolours all of them.
    /// </summary>
    void ChangeBombColor(int gemColor, List<GameObject> excludeList = null) {
        for (int i = 0; i < LevelMatrix.Length; i++) {
            for (int j = 0; j < LevelMatrix[0].Length; j++) {
                bool found = true;
                if (excludeList != null)
                    for (int k = 0; k < excludeList.Count; k++) {
                        if (LevelMatrix[i][j] == excludeList[k]) {
                            found = false;
                        }
                    }
                if (found && LevelMatrix[i][j].GetComponent<LevelObject>().type >= (int)GemObjects.Bomb1 && LevelMatrix[i][j].GetComponent<LevelObject>().type <= (int)GemObjects.Bomb5) {
                    LevelMatrix[i][j].GetComponent<LevelObject>().gemColor = gemColor;
                }
            }
        }
    }

    /// <summary>
    /// The connector sits on the previous gem. Atan2 of previous minus last points back toward the
    /// last gem's opposite side, and adding PI turns it to face the last gem. Example: with the
    /// last gem one unit to the right, the result is atan2(0, -1) + PI = 2PI, which is 0 degrees.
    /// </summary>
    private void AddConector(GameObject conectorType) {
        GameObject newConnector = Instantiate(conectorType);
        newConnector.transform.position = diamondChain[diamondChain.Count - 2].transform.position;

        float angle = Mathf.PI + Mathf.Atan2(diamondChain[diamondChain.Count - 2].transform.localPosition.y - diamondChain[diamondChain.Count - 1].transform.localPosition.y, diamondChain[diamondChain.Count - 2].transform.localPosition.x - diamondChain[diamondChain.Count - 1].transform.localPosition.x);
        newConnector.transform.eulerAngles = new Vector3(0, 0, angle * Mathf.Rad2Deg);
        chainConnections.Add(newConnector);
    }

    /// <summary>
    /// Undoes the most recent AddToChain. The caller only reaches this with at least two gems in
    /// the chain, so after removal there is still a last gem to reselect and a connector to
    /// destroy.
    /// </summary>
    private void RemoveFromChain() {
        SoundManager.AddFxSound(SoundNames.DiamondSelectOut, false);
        diamondChain[diamondChain.Count - 1].transform.GetChild(0).GetChild(0).gameObject.GetComponent<Animator>().SetTrigger("Deselected");
        diamondChain[diamondChain.Count - 1].GetComponent<LevelObject>().spriteRenderer.sprite = diamondChain[diamondChain.Count - 1].GetComponent<LevelObject>().originalTexture;
        diamondChain[diamondChain.Count - 1].GetComponent<BoxCollider>().size = maxColliderSize;
        diamondChain.RemoveAt(diamondChain.Count - 1);
        AnimationManagerRef.SelectObjectAnimation(diamondChain[diamondChain.Count - 1]);
        Destroy(chainConnections[chainConnections.Count - 1]);
        chainConnections.RemoveAt(chainConnections.Count - 1);
        StartCoroutine(StartChainAnimation());
        // Falling back to a single bomb restores the combine-ready state and recolours all bombs
        // to that bomb's colour again.
        if (diamondChain.Count == 1 && diamondChain[0].GetComponent<LevelObject>().type >= (int)GemObjects.Bomb1 && diamondChain[0].GetComponent<LevelObject>().type <= (int)GemObjects.Bomb5) {
            canCombineBombs = true;
            bombsCombined = false;
            ChangeBombColor(diamondChain[0].GetComponent<LevelObject>().type % 10);
        }
        ComputeBombInfluence();
    }

    /// <summary>
    /// With completed true, gem visuals are left alone for the collect animations. With false, each
    /// gem plays its deselect trigger and gets its original sprite back.
    /// </summary>
    public void ResetOnRelease(bool completed) {
        ResetBombColor();
        for (int i = 0; i < diamondChain.Count; i++) {
            diamondChain[i].GetComponent<BoxCollider>().size = maxColliderSize;
            if (!completed) {
                SoundManager.AddFxSound(SoundNames.DiamondSelectOut, false);
                diamondChain[i].transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("Deselected");
                diamondChain[i].GetComponent<LevelObject>().spriteRenderer.sprite = diamondChain[i].GetComponent<LevelObject>().originalTexture;
            }
        }
        for (int i = 0; i < chainConnections.Count; i++) {
            Destroy(chainConnections[i]);
        }
        // New lists are created here instead of clearing the old ones.
        chainConnections = new List<GameObject>();
        diamondChain = new List<GameObject>();
        // Every collider reopens and every object returns to full opacity, within the tutorial and
        // special-object limits of ActivateCollider and ActivateObject.
        for (int i = 0; i < LevelMatrix.Length; i++) {
            for (int j = 0; j < LevelMatrix[0].Length; j++) {
                ActivateCollider(LevelMatrix[i][j]);
                ActivateObject(LevelMatrix[i][j]);
            }
        }
        ResetBombInfluence();
    }

    #endregion

    #region Bomb

    /// <summary>
    /// Rebuilds the preview from scratch each time. Combined bombs use one merged pattern centred
    /// on the second bomb. Otherwise, every bomb in a chain longer than the minimum applies its own
    /// pattern.
    /// </summary>
    void ComputeBombInfluence() {
        ResetBombInfluence();
        List<LevelBomb> tempBombs = new List<LevelBomb>();
        if (bombsCombined) {
            Bomb bomb1 = diamondChain[0].GetComponent<LevelBomb>().bomb;
            Bomb bomb2 = diamondChain[1].GetComponent<LevelBomb>().bomb;
            CombineBombsResult(bomb1, bomb2, diamondChain[1].GetComponent<LevelObject>().row, diamondChain[1].GetComponent<LevelObject>().column);
        } else {
            for (int i = 0; i < diamondChain.Count; i++) {
                if (diamondChain.Count > GameStatus.minChainDimension && diamondChain[i].GetComponent<LevelObject>().type >= (int)GemObjects.Bomb1 && diamondChain[i].GetComponent<LevelObject>().type <= (int)GemObjects.Bomb5) {
                    tempBombs.Add(diamondChain[i].GetComponent<LevelBomb>());
                    DestermineBombInfluence(diamondChain[i].GetComponent<LevelBomb>().bomb, diamondChain[i].GetComponent<LevelObject>().row, diamondChain[i].GetComponent<LevelObject>().column);
                }
            }
        }

        // Chain reaction: a bomb that turns up among the affected cells applies its own pattern,
        // which can add more cells that this same loop then visits. tempBombs stops a bomb from
        // being applied twice, and the loop stops after 101 entries.
        int k = 0;
        while (k < diamondsAffectedByBomb.Count) {
            if (diamondsAffectedByBomb[k].GetComponent<LevelObject>().type >= (int)GemObjects.Bomb1 && diamondsAffectedByBomb[k].GetComponent<LevelObject>().type <= (int)GemObjects.Bomb5) {
                bool found = false;
                for (int h = 0; h < tempBombs.Count; h++) {
                    if (tempBombs[h].bomb == diamondsAffectedByBomb[k].GetComponent<LevelBomb>().bomb) {
                        found = true;
                    }
                }
                if (!found) {
                    DestermineBombInfluence(diamondsAffectedByBomb[k].GetComponent<LevelBomb>().bomb, diamondsAffectedByBomb[k].row, diamondsAffectedByBomb[k].column);
                }
                tempBombs.Add(diamondsAffectedByBomb[k].GetComponent<LevelBomb>());
            }
            k++;
            if (k > 100)
                break;
        }
    }

    /// <summary>
    /// While a booster is selected, markers and the affected list are kept, and only the Deselected
    /// triggers run. The catch skips cells that do not have the expected child animator.
    /// </summary>
    void ResetBombInfluence() {
        if (!boosterIsSelected && bombMarkers.Count > 0) {
            for (int i = 0; i < bombMarkers.Count; i++) {
                Destroy(bombMarkers[i]);
            }
        }
        for (int i = 0; i < diamondsAffectedByBomb.Count; i++) {
            try {
                diamondsAffectedByBomb[i].transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("Deselected");
            } catch {
            }
        }

        if (!boosterIsSelected) {
            bombMarkers = new List<GameObject>();
            diamondsAffectedByBomb = new List<LevelObject>();
        }
    }

    /// <summary>
    /// Same placement as DestermineBombInfluence, but the pattern comes from combining both bombs'
    /// types and visual upgrade levels.
    /// </summary>
    void CombineBombsResult(Bomb bomb1, Bomb bomb2, int row, int col) {
        int[][] affectedElements = BombsManagerRef.CombineBombResult(bomb1.type, GameStatus.GetVisualBombUpgrade((int)bomb1.color, -1),
            bomb2.type, GameStatus.GetVisualBombUpgrade((int)bomb2.color, -1));
        int r = row - affectedElements.Length / 2;
        int col1 = col - affectedElements[0].Length / 2;
        for (int i = 0; i < affectedElements.Length; i++) {
            for (int j = 0; j < affectedElements[i].Length; j++) {
                if (i + r >= 0 && i + r < LevelMatrix.Length && j + col1 >= 0 && j + col1 < LevelMatrix[i + r].Length)
                    if (affectedElements[i][j] == 1 && LevelMatrix[i + r][j + col1].GetComponent<LevelObject>().row > -1 && LevelMatrix[i + r][j + col1].GetComponent<LevelObject>().column > -1 && !diamondsAffectedByBomb.Contains(LevelMatrix[i + r][j + col1].GetComponent<LevelObject>())) {
                        if (!diamondChain.Contains(LevelMatrix[i + r][j + col1])) {
                            diamondsAffectedByBomb.Add(LevelMatrix[i + r][j + col1].GetComponent<LevelObject>());
                            try {
                                diamondsAffectedByBomb[diamondsAffectedByBomb.Count - 1].transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("GemInChainIdle");
                            } catch {
                            }
                        }
                        bombMarkers.Add(AnimationManagerRef.MakeBombAnimation(LevelMatrix[i + r][j + col1].transform.position));
                    }
            }
        }
    }

    /// <summary>
    /// The pattern matrix is centred on the given cell. Example: a 3x3 pattern at row 0, column 4
    /// gives r = -1 and c = 3, so pattern row 0 falls off the grid and is skipped by the bounds
    /// test. Only pattern entries equal to 1 count, cells with row or column -1 are skipped, and
    /// each cell is added at most once.
    /// </summary>
    void DestermineBombInfluence(Bomb _levelBomb, int row, int col) {
        int[][] affectedElements = BombsManagerRef.AffectedElements(_levelBomb.type, GameStatus.GetVisualBombUpgrade((int)_levelBomb.color, -1));
        int r = row - affectedElements.Length / 2;
        int c = col - affectedElements[0].Length / 2;
        for (int i = 0; i < affectedElements.Length; i++) {
            for (int j = 0; j < affectedElements[i].Length; j++) {
                if (i + r >= 0 && i + r < LevelMatrix.Length && j + c >= 0 && j + c < LevelMatrix[i + r].Length)
                    if (affectedElements[i][j] == 1 && LevelMatrix[i + r][j + c].GetComponent<LevelObject>().row > -1 && LevelMatrix[i + r][j + c].GetComponent<LevelObject>().column > -1 && !diamondsAffectedByBomb.Contains(LevelMatrix[i + r][j + c].GetComponent<LevelObject>())) {
                        // Chain members still receive a marker but are never added to the affected
                        // list.
                        if (!diamondChain.Contains(LevelMatrix[i + r][j + c])) {
                            diamondsAffectedByBomb.Add(LevelMatrix[i + r][j + c].GetComponent<LevelObject>());
                            try {
                                diamondsAffectedByBomb[diamondsAffectedByBomb.Count - 1].transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetTrigger("GemInChainIdle");
                            } catch {
                            }
                        }
                        bombMarkers.Add(AnimationManagerRef.MakeBombAnimation(LevelMatrix[i + r][j + c].transform.position));
                    }
            }
        }
    }

    /// <summary>
    /// Counts the cells this bomb would newly add, without changing any state. It applies the same
    /// filters as DestermineBombInfluence and also leaves out chain members.
    /// </summary>
    int ElementsToAdd(Bomb levelBomb, int row, int col) {
        int value = 0;
        int[][] affectedElements = BombsManagerRef.AffectedElements(levelBomb.type, GameStatus.GetVisualBombUpgrade((int)levelBomb.color, -1));
        int r = row - affectedElements.Length / 2;
        int c = col - affectedElements[0].Length / 2;
        for (int i = 0; i < affectedElements.Length; i++) {
            for (int j = 0; j < affectedElements[i].Length; j++) {
                if (i + r >= 0 && i + r < LevelMatrix.Length && j + c >= 0 && j + c < LevelMatrix[i + r].Length)
                    if (affectedElements[i][j] == 1 && !diamondChain.Contains(LevelMatrix[i + r][j + c]) && LevelMatrix[i + r][j + c].GetComponent<LevelObject>().row > -1 && LevelMatrix[i + r][j + c].GetComponent<LevelObject>().column > -1 && !diamondsAffectedByBomb.Contains(LevelMatrix[i + r][j + c].GetComponent<LevelObject>())) {
                        value++;
                    }
            }
        }
        return value;
    }

    #endregion

    #region Destroy Animations

    /// <summary>
    /// Outside tutorial mode, only objects below specialObjectsValue are touched. In tutorial mode,
    /// only cells in activeDiamonds are touched.
    /// </summary>
    private void ActivateCollider(GameObject diamond) {
        if (!selectionEnabled) {
            if (diamond.GetComponent<LevelObject>().type < specialObjectsValue) {
                diamond.GetComponent<Collider>().enabled = true;
            }
        } else {
            if (activeDiamonds.Contains(diamond)) {
                diamond.GetComponent<Collider>().enabled = true;
            }
        }
    }

    private void DeactivateCollider(GameObject diamond) {
        if (!selectionEnabled) {
            if (diamond.GetComponent<LevelObject>().type < SpecialObjectsValue) {
                diamond.GetComponent<Collider>().enabled = false;
            }
        } else {
            if (activeDiamonds.Contains(diamond)) {
                diamond.GetComponent<Collider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Dims the gem to 30% opacity outside tutorial selection; objects from specialObjectsValue up are left
    /// as they are.
    /// </summary>
    private void DeactivateObject(GameObject diamond) {
        if (!selectionEnabled) {
            if (diamond.GetComponent<LevelObject>().type < GameStatus.specialObjectsValue) {
                Color spriteAlpha = diamond.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color;
                spriteAlpha.a = 0.3f;
                diamond.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = spriteAlpha;
            }
        }
    }

    /// <summary>
    /// Chain members keep their current alpha and every other object goes back to 1. Objects
    /// without the expected sprite child are skipped by the catch. This does nothing in tutorial
    /// mode.
    /// </summary>
    private void ActivateObject(GameObject diamond) {
        if (!selectionEnabled) {
            try {
                Color spriteAlpha = diamond.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color;
                if (diamondChain.Contains(diamond)) {

                } else {
                    spriteAlpha.a = 1f;
                }
                diamond.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = spriteAlpha;
            } catch {
            }
        }
    }

    /// <summary>
    /// The input events are reached through the type, so handlers left subscribed would outlive
    /// this component.
    /// </summary>
    private void OnDestroy() {
        StopCoroutine("IdleAnimation");
        DisableUserInput();
        DisableTutorial();
    }
    #endregion

    #region Selection
    /// <summary>
    /// currentAnimation advances on every call. Setting the minimum to n - 1 means the chain must
    /// contain all n tutorial cells. Each Vector2 gives x as the row and y as the column.
    /// </summary>
    public void EnableSelection(int index, int _nrOfAnimations, Vector2[] _activeDiamonds) {
        nrOfAnimations = _nrOfAnimations;
        currentAnimation++;
        animationIndex = index;
        minChainDimension = _activeDiamonds.Length - 1;
        activeDiamonds = new List<GameObject>();
        // selectionEnabled is still false here, so the whole grid is closed and dimmed before the
        // tutorial cells are reopened. It is set to true only at the end, because the collider and
        // opacity helpers behave differently once it is on.
        for (int i = 0; i < LevelMatrix.Length; i++) {
            for (int j = 0; j < LevelMatrix[0].Length; j++) {
                DeactivateCollider(LevelMatrix[i][j]);
                DeactivateObject(LevelMatrix[i][j]);
            }
        }
        for (int i = 0; i < _activeDiamonds.Length; i++) {
            ActivateCollider(LevelMatrix[(int)_activeDiamonds[i].x][(int)_activeDiamonds[i].y]);
            ActivateObject(LevelMatrix[(int)_activeDiamonds[i].x][(int)_activeDiamonds[i].y]);
            activeDiamonds.Add(LevelMatrix[(int)_activeDiamonds[i].x][(int)_activeDiamonds[i].y]);
        }

        selectionEnabled = true;
    }

    /// <summary>
    /// Asks for the next hand animation while currentAnimation is below nrOfAnimations, and reports
    /// whether one was requested.
    /// </summary>
    public bool StartTutorialAgain() {
        if (currentAnimation < nrOfAnimations) {
            Singleton<GameManager>.Instance.TutorialManagerRef.LoadAniamtionHand(animationIndex, currentAnimation);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Leaves tutorial mode and sets the minimum back to 2, that is, chains of at least three gems.
    /// </summary>
    private void DisableTutorial() {
        selectionEnabled = false;
        TutorialManager.TriggerAnimationHandDone();
        activeDiamonds = new List<GameObject>();
        minChainDimension = 2;
    }
    #endregion

    /// <summary>
    /// BeginTouch reads this flag to choose between booster and chain handling.
    /// </summary>
    internal void SelectBooster(bool state) {
        boosterIsSelected = state;
    }
}
