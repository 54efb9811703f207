/*
 * Holds the scene's UI references as a singleton that persists across scene loads, and refreshes
 * panels from GameManager, ItemManager, GnomeManager and House state whenever its methods are
 * called. ShowUI switches between the five main panels and sets the shared money display, item bar
 * and continue button for the chosen one. The Update methods rewrite the story, item, level
 * overview, shop and money text. Shop items push hover text through UpdateShopText and
 * SetShopTextActive, and TransitionToScene plays an exit animation before asking GameManager to
 * change state.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; other scripts reach the UI through it.
    /// </summary>
    public static UIManager instance;

    public TMP_Text moneyAmountText;
    public Button continueButton;

    [Header("UIs")]
    public GameObject mainMenuUI;
    public GameObject levelOverviewUI;
    public GameObject levelGameUI;
    public GameObject shopUI;
    public GameObject storyUI;
    public GameObject moneyUI;
    public GameObject itemUI;

    [Header("STORY")]
    [SerializeField] TMP_Text storyText;
    [SerializeField] Image storyImage;
    [SerializeField] TMP_Text resultText;
    [Header("Story Sprites")]
    [SerializeField] Sprite introSprite;
    [SerializeField] Sprite shopIntroductionSprite;
    [SerializeField] Sprite newGnomeIntroductionSprite;
    [SerializeField] Sprite gameOverWinSprite;
    [SerializeField] Sprite gameOverLoseSprite;

    [Header("SHOP")]
    [SerializeField] TMP_Text shopItemName;
    [SerializeField] TMP_Text shopItemPrice;
    [SerializeField] TMP_Text shopItemDescription;

    [Header("LEVEL OVERVIEW")]
    [SerializeField] TMP_Text dayText;
    [SerializeField] TMP_Text standardGnomeAmountText;
    [SerializeField] TMP_Text fatGnomeAmountText;
    [SerializeField] TMP_Text floatingGnomeAmountText;
    [SerializeField] TMP_Text cunningGnomeAmountText;
    [SerializeField] TMP_Text smallGnomeAmountText;
    [SerializeField] TMP_Text finalObesityGnomeAmountText;
    [SerializeField] TMP_Text houseHealthText;
    [SerializeField] Slider houseHealthSlider;

    [Header("ITEMS")]
    public GameObject magnet;
    public GameObject boots;
    public GameObject boxingGloves;
    public GameObject bearTrap;
    public GameObject shotgun;
    public GameObject mortar;

    [SerializeField] TMP_Text bearTrapAmount;
    [SerializeField] TMP_Text shotgunShellAmount;
    [SerializeField] TMP_Text mortarAmmunitionAmount;

    [SerializeField] GameObject magnetButton;
    [SerializeField] GameObject bearTrapButton;
    [SerializeField] GameObject shotgunButton;
    [SerializeField] GameObject mortarButton;
    [SerializeField] GameObject itemGradient;

    public Animator shotGunAnimator;
    public Animator mortarAnimator;
    public Animator shopAnimator;
    public Animator transitionAnimator;

    public AnimationClip exitSceneClip;
    /// <summary>
    /// Length of exitSceneClip, read in Start, so the state change waits for the whole exit
    /// animation.
    /// </summary>
    float exitSceneTime;


    void Awake()
    {
        // The first UIManager survives scene loads; any later copy, such as one in a reloaded
        // scene, destroys its own GameObject.
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        // exitSceneClip must be assigned, or this line throws.
        exitSceneTime = exitSceneClip.length;
    }

    /// <summary>
    /// Each of the five panels is shown only when it is the requested one and hidden otherwise. The
    /// money display, item bar and continue button are set only by the branch that matches, so
    /// passing any other object hides every panel and leaves those three as they were.
    /// </summary>
    public void ShowUI(GameObject ui)
    {
        if (ui == mainMenuUI)
        {
            mainMenuUI.SetActive(true);
            moneyUI.SetActive(false);
            itemUI.SetActive(false);
            continueButton.gameObject.SetActive(false);
        }
        else
        {
            mainMenuUI.SetActive(false);
        }

        // The overview and the shop show money, items and the continue button; the in-level UI
        // hides the button, while the main menu and the story hide money and items.
        if (ui == levelOverviewUI)
        {
            levelOverviewUI.SetActive(true);
            moneyUI.SetActive(true);
            itemUI.SetActive(true);
            continueButton.gameObject.SetActive(true);
        }
        else
        {
            levelOverviewUI.SetActive(false);
        }

        if (ui == levelGameUI)
        {
            levelGameUI.SetActive(true);
            moneyUI.SetActive(true);
            itemUI.SetActive(true);
            continueButton.gameObject.SetActive(false);
        }
        else
        {
            levelGameUI.SetActive(false);
        }

        if (ui == shopUI)
        {
            shopUI.SetActive(true);
            moneyUI.SetActive(true);
            itemUI.SetActive(true);
            continueButton.gameObject.SetActive(true);
        }
        else
        {
            shopUI.SetActive(false);
        }

        if (ui == storyUI)
        {
            storyUI.SetActive(true);
            moneyUI.SetActive(false);
            itemUI.SetActive(false);
            continueButton.gameObject.SetActive(true);
        }
        else
        {
            storyUI.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the story panel with the entry for the current level, or, once a game result exists,
    /// with the win or lose ending and its result line.
    /// </summary>
    public void UpdateStory()
    {
        if (GameManager.instance.gameResult == GameManager.GameResult.None)
        {
            resultText.gameObject.SetActive(false);

            // Only levels 0, 1 and 2 have story entries; any other level keeps the text and sprite
            // already shown.
            switch (GameManager.instance.currentLevel)
            {
                case 0:
                    storyText.text = Config_StoryText.intro_Text;
                    storyImage.sprite = introSprite;
                    break;
                case 1:
                    storyText.text = Config_StoryText.shopIntroduction_Text;
                    storyImage.sprite = shopIntroductionSprite;
                    break;
                case 2:
                    storyText.text = Config_StoryText.newGnomeIntroduction_Text;
                    storyImage.sprite = newGnomeIntroductionSprite;
                    break;
            }
        }
        else
        {
            switch (GameManager.instance.gameResult)
            {
                case GameManager.GameResult.Win:
                    storyText.text = Config_StoryText.gameOverWin_Text;
                    storyImage.sprite = gameOverWinSprite;
                    resultText.text = Config_StoryText.resultWin_Text;
                    break;
                case GameManager.GameResult.Lose:
                    storyText.text = Config_StoryText.gameOverLose_Text;
                    storyImage.sprite = gameOverLoseSprite;
                    resultText.text = Config_StoryText.resultLose_Text;
                    break;
            }

            // Shown whenever the result is anything other than None.
            resultText.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the item bar when ItemManager reports any items and switches on the icon of each tool
    /// with a positive count; icons are only switched on in this branch, and the else branch
    /// switches all of them off.
    /// </summary>
    public void UpdateItems()
    {
        if (ItemManager.instance.HasAnyItems())
        {
            itemGradient.SetActive(true);

            if (ItemManager.instance.magnetAmount > 0)
            {
                magnet.SetActive(true);
            }
            if (ItemManager.instance.bootsAmount > 0)
            {
                boots.SetActive(true);
            }
            if (ItemManager.instance.boxingGlovesAmount > 0)
            {
                boxingGloves.SetActive(true);
            }
            if (ItemManager.instance.bearTrapAmount > 0)
            {
                bearTrap.SetActive(true);
            }
            if (ItemManager.instance.shotgunAmount > 0)
            {
                shotgun.SetActive(true);
            }
            if (ItemManager.instance.mortarAmount > 0)
            {
                mortar.SetActive(true);
            }

            // Which use buttons are live depends on the game state: none in the shop, magnet,
            // shotgun and bear trap during a level, and only the mortar on the level overview.
            // Other states leave the buttons unchanged.
            if (GameManager.instance.gameState == GameManager.GameState.Shop)
            {
                magnetButton.SetActive(false);
                shotgunButton.SetActive(false);
                bearTrapButton.SetActive(false);
                mortarButton.SetActive(false);
            }
            else if (GameManager.instance.gameState == GameManager.GameState.LevelGameStart)
            {
                magnetButton.SetActive(true);
                shotgunButton.SetActive(true);
                bearTrapButton.SetActive(true);
                mortarButton.SetActive(false);
            }
            else if (GameManager.instance.gameState == GameManager.GameState.LevelOverviewStart)
            {
                magnetButton.SetActive(false);
                shotgunButton.SetActive(false);
                bearTrapButton.SetActive(false);
                mortarButton.SetActive(true);
            }
        }
        else
        {
            itemGradient.SetActive(false);

            magnet.SetActive(false);
            boots.SetActive(false);
            boxingGloves.SetActive(false);
            bearTrap.SetActive(false);
            shotgun.SetActive(false);
            mortar.SetActive(false);
        }

        // Counts are rewritten even when there are no items, so a count of 3 shows as x3 and a
        // count of 0 as x0.
        bearTrapAmount.text = "x" + ItemManager.instance.bearTrapAmount;
        shotgunShellAmount.text = "x" + ItemManager.instance.shotgunShellAmount;
        mortarAmmunitionAmount.text = "x" + ItemManager.instance.mortarAmmunitionAmount;
    }

    public void UpdateLevelOverviewInfo()
    {
        // currentLevel is shown as it is, so level 2 reads Day 2.
        dayText.text = "Day " + GameManager.instance.currentLevel;

        // Each gnome type gets a line only when at least one of that type is present, such as Fat
        // Gnomes - 4; types with zero are hidden.
        int standardGnomeAmount = GnomeManager.instance.gnomeAmountByType(GnomeManager.GnomeType.StandardGnome);
        if (standardGnomeAmount > 0) 
        {
            standardGnomeAmountText.text = "Standard Gnomes - " + standardGnomeAmount;
            standardGnomeAmountText.gameObject.SetActive(true);
        }
        else
        {
            standardGnomeAmountText.gameObject.SetActive(false);
        }

        int fatGnomeAmount = GnomeManager.instance.gnomeAmountByType(GnomeManager.GnomeType.FatGnome);
        if (fatGnomeAmount > 0)
        {
            fatGnomeAmountText.text = "Fat Gnomes - " + fatGnomeAmount;
            fatGnomeAmountText.gameObject.SetActive(true);
        }
        else
        {
            fatGnomeAmountText.gameObject.SetActive(false);
        }

        int floatingGnomeAmount = GnomeManager.instance.gnomeAmountByType(GnomeManager.GnomeType.FloatingGnome);
        if (floatingGnomeAmount > 0)
        {
            floatingGnomeAmountText.text = "Floating Gnomes - " + floatingGnomeAmount;
            floatingGnomeAmountText.gameObject.SetActive(true);
        }
        else
        {
            floatingGnomeAmountText.gameObject.SetActive(false);
        }

        int cunningGnomeAmount = GnomeManager.instance.gnomeAmountByType(GnomeManager.GnomeType.CunningGnome);
        if (cunningGnomeAmount > 0)
        {
            cunningGnomeAmountText.text = "Cunning Gnomes - " + cunningGnomeAmount;
            cunningGnomeAmountText.gameObject.SetActive(true);
        }
        else
        {
            cunningGnomeAmountText.gameObject.SetActive(false);
        }

        int smallGnomeAmount = GnomeManager.instance.gnomeAmountByType(GnomeManager.GnomeType.SmallGnome);
        if (smallGnomeAmount > 0)
        {
            smallGnomeAmountText.text = "Small Gnomes - " + smallGnomeAmount;
            smallGnomeAmountText.gameObject.SetActive(true);
        }
        else
        {
            smallGnomeAmountText.gameObject.SetActive(false);
        }

        int finalObesityGnomeAmount = GnomeManager.instance.gnomeAmountByType(GnomeManager.GnomeType.FinalObesityGnome);
        if (finalObesityGnomeAmount > 0)
        {
            finalObesityGnomeAmountText.text = "Final Obesity Gnomes - " + finalObesityGnomeAmount;
            finalObesityGnomeAmountText.gameObject.SetActive(true);
        }
        else
        {
            finalObesityGnomeAmountText.gameObject.SetActive(false);
        }

        // With health 7 and maxHealth 10 this reads House, a line break, then 7/10HP. The slider
        // gets raw health rather than a fraction, so it fills correctly only when its own range
        // runs up to maxHealth.
        houseHealthText.text = "House\n" + House.health + "/" + House.maxHealth + "HP";
        houseHealthSlider.value = House.health;
    }

    /// <summary>
    /// Shows or hides the name, price and description together; ShopItem turns them on when an item
    /// is hovered.
    /// </summary>
    public void SetShopTextActive(bool setActive)
    {
        shopItemName.gameObject.SetActive(setActive);
        shopItemPrice.gameObject.SetActive(setActive);
        shopItemDescription.gameObject.SetActive(setActive);
    }

    public void UpdateShopText(string itemName, float itemPrice, string itemDescription)
    {
        shopItemName.text = itemName;
        // F2 fixes two decimals, so a price of 5 shows as $5.00 and 2.5 as $2.50.
        shopItemPrice.text = "$" + itemPrice.ToString("F2");
        shopItemDescription.text = itemDescription;
    }

    /// <summary>
    /// Looks up children named Outline and Image by name, so both must exist under item. Selecting
    /// shows the outline and makes the image fully opaque; deselecting hides the outline and drops
    /// alpha to 220 of 255.
    /// </summary>
    public void ItemSelected(GameObject item, bool selected)
    {
        item.transform.Find("Outline").gameObject.SetActive(selected);

        if (selected)
        {
            item.transform.Find("Image").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else
        {
            item.transform.Find("Image").gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 220);
        }
    }

    public void UpdateMoneyAmountText()
    {
        float moneyAmount = GameManager.instance.money;
        // Also two decimals but with no dollar sign, so 12.5 shows as 12.50.
        moneyAmountText.text = moneyAmount.ToString("F2");
    }

    /// <summary>
    /// Has no parameters, so a UI Button's OnClick can call it; it forwards to GameManager with the
    /// fixed value 0.1.
    /// </summary>
    public void NextGameState()
    {
        GameManager.instance.NextGameState(0.1f);
    }

    /// <summary>
    /// Each call starts its own coroutine, so two calls during one exit animation change the state
    /// twice.
    /// </summary>
    public void TransitionToScene(GameManager.GameState gameState)
    {
        StartCoroutine(ExitScene(exitSceneTime, gameState));
    }
    /// <summary>
    /// Runs on this persistent object, so the wait carries on across scene loads; the state change
    /// comes only after the full clip length.
    /// </summary>
    IEnumerator ExitScene(float time, GameManager.GameState gameState)
    {
        transitionAnimator.Play("ExitScene");
        yield return new WaitForSeconds(time);

        GameManager.instance.ChangeGameState(gameState);
    }

    public void ExitGame()
    {
        // Application.Quit has no effect in the Editor; it closes only a built player.
        Application.Quit();
    }
}
