using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The top of the level: the chosen animal of each colour and the enemy being fought. An enemy
/// shows its damage stages as its life goes down and disappears when it dies, and the next one
/// comes in. An animal unlocked at the end of the last level is shown with its bomb first; the
/// level's popups go on when that intro is done.
/// </summary>
public class TopPartThumbleJungle : MonoBehaviour
{
    public static event UnityAction onIntroAnimationDone;

    public Animator animator;
    public SpriteRenderer[] animals;
    /// <summary>
    /// The enemies, by their picture number.
    /// </summary>
    public EnemyScript[] enemies;
    private EnemyScript shownEnemy;

    private GameStatusTracker GameStatus
    {
        get { return Singleton<GameManager>.Instance.GameStatus; }
    }

    private void Start()
    {
        ActiveGoal.onGoalUpdated += GoalUpdated;
        for (int color = 0; color < animals.Length; color++)
        {
            ShowAnimal(color);
        }
        ShowEnemy();
    }

    private void OnDestroy()
    {
        ActiveGoal.onGoalUpdated -= GoalUpdated;
    }

    private void ShowAnimal(int color)
    {
        int character = GameStatus.SelectedBombs[color];
        animals[color].gameObject.SetActive(character >= 0);
        animals[color].sprite = Resources.Load<Sprite>("Characters/Character" + color + "_" + character + "_u" + GameStatus.GetVisualBombUpgrade(color, character));
    }

    private ActiveGoal EnemyGoal
    {
        get { return Singleton<LevelManager>.Instance.GoalManagerRef.LevelGoals.Find(g => g.GetGoalType() == GoalType.KillEnemy); }
    }

    private void GoalUpdated(GoalType goalType, GemObjects gemType)
    {
        if (goalType == GoalType.KillEnemy)
        {
            ShowEnemy();
        }
    }

    /// <summary>
    /// Damage stage i of n shows once a fraction (i + 1) / (n + 1) of the life is gone.
    /// </summary>
    private void ShowEnemy()
    {
        ActiveGoal goal = EnemyGoal;
        if (goal == null)
        {
            return;
        }
        EnemyScript enemy = enemies[goal.GetEnemyNumber()];
        if (enemy != shownEnemy)
        {
            if (shownEnemy != null)
            {
                shownEnemy.gameObject.SetActive(false);
            }
            shownEnemy = enemy;
            enemy.Activate();
        }
        int stages = enemy.intermediaryStates.Length;
        int lost = goal.maxValue - goal.GetValue();
        enemy.UpdateBody(lost * (stages + 1) / goal.maxValue - 1);
        if (goal.GetValue() == 0)
        {
            Singleton<GameManager>.Instance.SoundLoader.AddFxSound(SoundNames.AnimalIsDead, false);
            enemy.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// animal is colour * 2 + character: it becomes its colour's chosen animal and its bomb is shown.
    /// </summary>
    public void MakeCharacterUnlockedAnimation(int animal)
    {
        int color = animal / 2;
        GameStatus.SelectedBombs[color] = animal % 2;
        ShowAnimal(color);
        animator.SetTrigger("CharacterUnlocked");
        Singleton<GameManager>.Instance.SoundLoader.AddFxSound(SoundNames.CharacterUnlock, false);
        AssetsLoader.Load(PopupNames.BombPopup.ToString()).GetComponent<BombPopup>().UpdateImages(color);
    }

    public void ContinueIntro()
    {
        if (onIntroAnimationDone != null)
        {
            onIntroAnimationDone();
        }
    }

    /// <summary>
    /// Switches the colour's animal to its other character, when that one is unlocked.
    /// </summary>
    public void ChangeAnimal(int color)
    {
        GameStatusTracker.animalColor = color;
        int character = GameStatus.SelectedBombs[color];
        if (character < 0 || GameStatus.MonsterIsLocked(color, 1 - character))
        {
            return;
        }
        GameStatus.SelectedBombs[color] = 1 - character;
        ShowAnimal(color);
    }
}
