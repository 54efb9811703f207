/*
 * Persistent game-flow controller that runs a state machine over scenes by build index: 0 main
 * menu, 1 story, 2 level overview, 3 level game and 4 shop. Each Start state records the current
 * scene, loads the next one and sets changingScene. Update then waits until the active scene has
 * changed and enters the matching state, which sets up gnomes and UI in the freshly loaded scene.
 * NextGameState picks the following state from gameState, gameResult and currentLevel and hands it
 * to UIManager.TransitionToScene. The class also holds the money total and the coin container for
 * dropped coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public enum GameState
    {
        MainMenu,
        LevelOverviewStart,
        LevelOverview,
        LevelGameStart,
        LevelGame,
        ShopStart,
        Shop,
        Story
    }

    public enum GameResult
    {
        None,
        Win, 
        Lose
    }

    public GameState gameState;
    public GameResult gameResult;

    /// <summary>
    /// Starts at 0 after a reset and is raised by one on every entry to LevelOverviewStart, so the
    /// first level played is 1.
    /// </summary>
    public int currentLevel;
    /// <summary>
    /// Set by the three Start states and cleared by Update once the new scene is active.
    /// </summary>
    private bool changingScene;
    /// <summary>
    /// Scene that was active before the load; Update compares it with the active scene to notice
    /// that the load has finished.
    /// </summary>
    private Scene currentScene;

    public GameObject coinContainer;
    public GameObject ground;

    public float money;

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Chooses the entry state from the scene the game was started in, so any scene can be
        // launched directly; the matching state reloads that same scene.
        if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 0)
        {
            ChangeGameState(GameState.MainMenu);
        }
        else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 1)
        {
            ChangeGameState(GameState.Story);
        }
        else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2)
        {
            ChangeGameState(GameState.LevelOverviewStart);
        }
        else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 3)
        {
            ChangeGameState(GameState.LevelGameStart);
        }
        else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 4)
        {
            ChangeGameState(GameState.ShopStart);
        }

        House.health = House.maxHealth;
    }

    /// <summary>
    /// Returns run data to a fresh game: no result, no money, level 0, full house health, no extra
    /// gnomes and no items.
    /// </summary>
    private void ResetAllValues()
    {
        gameResult = GameResult.None;
        money = 0f;
        currentLevel = 0;
        House.health = House.maxHealth;
        GnomeManager.instance.addAdditionalGnomes = 0;
        ItemManager.instance.ClearItems();
    }

    public void ChangeGameState(GameState state)
    {
        gameState = state;

        switch (gameState)
        {
            case GameState.MainMenu:
                // Entering the main menu reloads scene 0 and wipes the run, so coming back here
                // after a win or a loss starts over.
                SceneManager.LoadScene(0);

                ResetAllValues();
                UIManager.instance.UpdateMoneyAmountText();

                UIManager.instance.ShowUI(UIManager.instance.mainMenuUI);
                UIManager.instance.transitionAnimator.Play("EnterScene");
                break;
            case GameState.Story:
                SceneManager.LoadScene(1);

                InputManager.instance.HideCursors();
                UIManager.instance.ShowUI(UIManager.instance.storyUI);

                UIManager.instance.UpdateStory();

                UIManager.instance.continueButton.interactable = true;

                UIManager.instance.transitionAnimator.Play("EnterScene");
                break;
            case GameState.LevelOverviewStart:
                currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

                // A non-additive LoadScene finishes in the next frame, so setup that needs the
                // scene waits for Update to switch to LevelOverview.
                UnityEngine.SceneManagement.SceneManager.LoadScene(2);
                currentLevel++;

                UIManager.instance.UpdateItems();
                changingScene = true;

                UIManager.instance.transitionAnimator.Play("EnterScene");
                break;
            case GameState.LevelOverview:
                // Runs only once scene 2 is active, so the spawned gnomes end up in that scene.
                GnomeManager.instance.PrepareLevelGnomes();
                GnomeManager.instance.SpawnGnomes_TopView();

                UIManager.instance.ShowUI(UIManager.instance.levelOverviewUI);

                UIManager.instance.UpdateLevelOverviewInfo();

                UIManager.instance.continueButton.interactable = true;
                break;
            case GameState.LevelGameStart:
                InputManager.instance.HideCursors();

                currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

                UnityEngine.SceneManagement.SceneManager.LoadScene(3);

                UIManager.instance.UpdateItems();

                changingScene = true;

                UIManager.instance.transitionAnimator.Play("EnterScene");
                break;
            case GameState.LevelGame:
                GnomeManager.instance.SpawnGnomes_Level();

                // A fresh container is made for each level in the loaded scene; Gnome.DropCoins
                // parents every coin under it.
                coinContainer = new GameObject("CoinContainer");
                
                ItemManager.instance.UpdateHitRadius();

                UIManager.instance.ShowUI(UIManager.instance.levelGameUI);

                // The Ground tag is looked up here because the level scene has only now been
                // loaded; the bear trap uses this collider.
                InputManager.instance.bearTrapScript.groundCollider = GameObject.FindGameObjectWithTag("Ground").GetComponent<Collider2D>();
                break;
            case GameState.ShopStart:
                currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();

                SceneManager.LoadScene(4);

                UIManager.instance.UpdateItems();

                changingScene = true;

                UIManager.instance.transitionAnimator.Play("EnterScene");
                break;
            case GameState.Shop:
                InputManager.instance.HideCursors();
                UIManager.instance.ShowUI(UIManager.instance.shopUI);

                UIManager.instance.continueButton.interactable = true;
                break;
        }
    }

    /// <summary>
    /// Delays the decision by the given seconds through a coroutine, so callers such as a landing
    /// gnome can let effects play first.
    /// </summary>
    public void NextGameState(float seconds = 0f)
    {
        StartCoroutine(WaitBeforeNextGameState(seconds));
    }

    private IEnumerator WaitBeforeNextGameState(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        // No-result run traced: MainMenu, then Story at level 0, then LevelOverviewStart (level
        // becomes 1), then LevelGameStart. After level 1 it goes to Story, then ShopStart, then
        // back to LevelOverviewStart as level 2. After level 2 it goes through the shop to Story.
        // A Win or Lose from the overview or the level game leads to Story, and from Story to
        // MainMenu.
        if(gameState == GameState.LevelOverview)
        {
            if(gameResult == GameResult.None)
            {
                UIManager.instance.TransitionToScene(GameState.LevelGameStart);
            }
            else
            {
                UIManager.instance.TransitionToScene(GameState.Story);
            }
        }
        else if(gameState == GameState.Shop)
        {
            if(currentLevel == 2)
            {
                UIManager.instance.TransitionToScene(GameState.Story);
            }
            else
            {
                UIManager.instance.TransitionToScene(GameState.LevelOverviewStart);
            }
        }
        else if(gameState == GameState.LevelGame)
        {
            if (gameResult == GameResult.None)
            {
                if (currentLevel == 1)
                {
                    UIManager.instance.TransitionToScene(GameState.Story);
                }
                else
                {
                    UIManager.instance.TransitionToScene(GameState.ShopStart);
                }
            }
            else
            {
                UIManager.instance.TransitionToScene(GameState.Story);
            }
        }
        else if (gameState == GameState.MainMenu)
        {
            UIManager.instance.TransitionToScene(GameState.Story);
        }
        else if(gameState == GameState.Story)
        {
            if(gameResult == GameResult.None)
            {
                if(currentLevel == 0)
                {
                    UIManager.instance.TransitionToScene(GameState.LevelOverviewStart);
                }
                else if(currentLevel == 1)
                {
                    UIManager.instance.TransitionToScene(GameState.ShopStart);
                }
                else if (currentLevel == 2)
                {
                    UIManager.instance.TransitionToScene(GameState.LevelOverviewStart);
                }
            }
            else
            {
                UIManager.instance.TransitionToScene(GameState.MainMenu);
            }
        }
    }

    /// <summary>
    /// Each change refreshes the money text right away.
    /// </summary>
    public void AddMoney(float amount)
    {
        money += amount;
        UIManager.instance.UpdateMoneyAmountText();
    }

    private void Update()
    {
        // Comparing with the scene recorded before LoadScene shows when the new scene is active;
        // the follow-up state is entered once, then changingScene is cleared.
        if (changingScene == true && currentScene != UnityEngine.SceneManagement.SceneManager.GetActiveScene())
        {
            if(gameState == GameState.LevelOverviewStart)
            {
                ChangeGameState(GameState.LevelOverview);
            }
            else if(gameState == GameState.LevelGameStart)
            {
                ChangeGameState(GameState.LevelGame);
            }
            else if(gameState == GameState.ShopStart)
            {
                ChangeGameState(GameState.Shop);
            }

            changingScene = false;
        }
    }
}
