/*
 * End-to-end tests that play the game through a Player: they press buttons by label, move the
 * mouse, click, press number keys and wait simulated seconds. They then check the text dump from
 * Show(), with lines such as "screen X", "text Name: value", "item Name" and "sound name", and the
 * GameManager, ItemManager and GnomeManager singletons. Every test starts from a new Player,
 * either directly or through a Play helper. Setup callbacks run while the opening story shows, so
 * the items, money and day they set are in place before the overview or level is built.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ItemType = ItemManager.ItemType;

/// <summary>One test for each of the game's jobs, played from the start through the scenes of example/.</summary>
public class JobTests
{
    /// <summary>
    /// Expression-bodied, so each access reads the current singleton instead of a cached one from
    /// an earlier test's game.
    /// </summary>
    static GameManager Game => GameManager.instance;
    static ItemManager Items => ItemManager.instance;

    [Fact]
    public void StartShowsTheMainMenuAndExitQuits()
    {
        var p = new Player();
        // A fresh Player already shows the main menu, so nothing is pressed or waited for before
        // this Show.
        var screen = p.Show();

        Assert.Contains("screen MainMenuUI", screen);
        Assert.Contains("button Play", screen);
        // Money is printed with two decimals, so a new game reads 0.00.
        Assert.Equal("0.00", UIManager.instance.moneyAmountText.text);
        Assert.False(Engine.QuitRequested);
        p.Press("Exit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PlayShowsTheOpeningStoryAndContinueLeadsToTheOverview()
    {
        var p = new Player();
        p.Press("Play");
        // One simulated second lets the story screen replace the menu before Show is read.
        p.Wait(1);
        var story = p.Show();
        Assert.Contains("screen StoryUI", story);
        Assert.Contains("text StoryText: " + Config_StoryText.intro_Text, story);

        p.Press("Continue");
        p.Wait(1.5f);
        Assert.Contains("screen LevelOverviewUI", p.Show());
    }

    [Fact]
    public void OverviewShowsTheDayItsGnomesAndTheHouse()
    {
        // No setup runs, so the overview is for the day the opening story leads to, which is day
        // 1.
        var screen = Play.Overview().Show();

        Assert.Contains("text DayText: Day 1", screen);
        Assert.Contains("Standard Gnomes - 4", screen);
        Assert.Contains("Fat Gnomes - 2", screen);
        Assert.Contains("Floating Gnomes - 1", screen);
        Assert.Contains("Final Obesity Gnomes - 1", screen);
        Assert.DoesNotContain("Cunning Gnomes", screen);
        Assert.Contains("House\n100/100HP", screen);
        // Day 1 lists 4 + 2 + 1 + 1 = 8 gnomes, and each needs exactly one Gnome_TopView line in
        // the dump.
        Assert.Equal(8, screen.Split('\n').Count(l => l.Contains("Gnome_TopView")));
    }

    [Fact]
    public void Day1GnomesWalkClimbFallAndAreKnockedOutByType()
    {
        var p = Play.Level();
        // Each walker's starting y is kept so that movement can be measured after half a second.
        var walkers = Play.All<Gnome>().Where(g => g.canWalk).ToDictionary(g => g, g => g.transform.position.y);
        p.Wait(0.5f);
        // A walker still Standing whose y fell by more than 0.04 in 0.5 s counts as walking.
        Assert.Contains(walkers, w => w.Key.gnomeState == Gnome.GnomeState.Standing && w.Key.transform.position.y < w.Value - 0.04f);
        Assert.True(p.WaitFor(() => Play.All<Gnome>().Any(g => g.gnomeState == Gnome.GnomeState.Climbing), 20));

        // The loop is bounded at 60 simulated seconds, and t grows by one Step whether this pass
        // hit a gnome or waited.
        for (float t = 0; t < 60 && GnomeManager.instance.hitableGnomeAmount > 0; t += Player.Step)
        {
            // Falling() omits gnomes already hit and sorts by ascending y, so the first is the
            // lowest one.
            var g = Play.Falling().FirstOrDefault();
            if (g == null) { p.Wait(Player.Step); continue; }
            // The hits needed are 3 for FatGnome, 10 for FinalObesityGnome and 1 otherwise. The
            // FatGnome test comes first, so a gnome matching it gets 3.
            int required = g is FatGnome ? 3 : g is FinalObesityGnome ? 10 : 1;
            if (g is FloatingGnome floating)
            {
                // A body click on a floating gnome with its mushroom intact must neither hit it
                // nor count.
                p.ClickAt(g.transform.position);
                Assert.False(g.isHit);
                Assert.Equal(0, g.hitCount);
                while (!floating.isMushroomHit && g != null) p.Hit(g);
            }
            // After every click isHit must turn true exactly when hitCount reaches the required
            // number, never earlier.
            while (!g.isHit && g != null) { p.Hit(g); Assert.Equal(g.hitCount >= required, g.isHit); }
            // No extra hit is counted past the knockout.
            Assert.Equal(required, g.hitCount);
        }
        Assert.Equal(0, GnomeManager.instance.hitableGnomeAmount);
        // Clearing every gnome leaves the result at None, not Win.
        Assert.Equal(GameManager.GameResult.None, Game.gameResult);
        Assert.True(p.WaitFor(() => UIManager.instance.storyUI.activeInHierarchy, 5));
        // After day 1 the story shows the shop introduction, as the LevelGame/day 1 → Story rule
        // expects.
        Assert.Contains("text StoryText: " + Config_StoryText.shopIntroduction_Text, p.Show());
    }

    [Fact]
    public void AGnomeReachingTheGroundLosesAndContinueResetsTheRun()
    {
        // Nothing is clicked, so gnomes land. The magnet, the 5 money and the house at 40 all have
        // to be undone by the reset below.
        var p = Play.Level(() => { Play.Give(ItemType.Magnet); Game.AddMoney(5); House.health = 40; });

        Assert.True(p.WaitFor(() => UIManager.instance.storyUI.activeInHierarchy, 60));
        Assert.Equal(GameManager.GameResult.Lose, Game.gameResult);
        Assert.Contains("text ResultText: YOU LOST!", p.Show());

        // Continue after a loss goes to the main menu and resets money, items, house health and
        // the day to their starting values.
        p.Press("Continue");
        p.Wait(1.5f);
        Assert.Contains("screen MainMenuUI", p.Show());
        Assert.Equal(0f, Game.money);
        Assert.Equal(0, Items.magnetAmount);
        Assert.Equal(House.maxHealth, House.health);
        Assert.Equal(0, Game.currentLevel);
    }

    [Fact]
    public void ClickedCoinsAndASelectedMagnetRaiseTheMoney()
    {
        var p = Play.Level(() => Play.Give(ItemType.Magnet));
        // Defend knocks out the lowest gnomes until a coin whose collider is still enabled exists,
        // for up to 40 s.
        Assert.True(p.Defend(() => Play.Coins().Any(), 40));
        // The condition is always false, so this keeps defending for the full 1.5 s and its result
        // is ignored.
        p.Defend(() => false, 1.5f);

        var coins = Play.Coins();
        float before = Game.money;
        p.ClickAt(coins[0].transform.position);
        // One click can collect several coins, and a disabled collider marks a coin as collected.
        var picked = coins.Where(c => !c.GetComponent<Collider2D>().enabled).ToArray();
        Assert.Contains(coins[0], picked);
        // Money rises by exactly the collected coins' values, compared to 3 decimals.
        Assert.Equal(before + picked.Sum(c => c.coinValue), Game.money, 3);
        Assert.Equal(Game.money.ToString("F2"), UIManager.instance.moneyAmountText.text);

        Assert.True(p.Defend(() => Play.Coins().Any(), 40));
        p.Defend(() => false, 1.5f);
        var left = Play.Coins().First();
        before = Game.money;
        // Key 1 selects the magnet during a level. Hovering over a coin without clicking then
        // collects it within two Steps.
        p.Key(1);
        p.Mouse(left.transform.position.x, left.transform.position.y);
        p.Wait(2 * Player.Step);
        // The 0.001 margin absorbs float rounding in the sum.
        Assert.True(Game.money >= before + left.coinValue - 0.001f);
    }

    [Fact]
    public void ShopShowsItemsSellsForMoneyRefusesWithoutAndDropsOwnedTools()
    {
        // Play.Shop sets day 1, so Continue from the story opens the shop with 12 money.
        var p = Play.Shop(() => Game.AddMoney(12));
        var trap = Play.All<ShopBearTrap>().Single();
        var arm = Play.All<ShopkeeperArm>().Single();

        p.Mouse(trap.transform.position.x, trap.transform.position.y);
        p.Wait(0.5f);
        var screen = p.Show();
        Assert.Contains("text ShopItemName: Bear Trap", screen);
        Assert.Contains("text ShopItemPrice: $4.99", screen);
        Assert.Contains("text ShopItemDescription: Can be placed on ground.", screen);
        // Hovering over an item also turns the shopkeeper arm to between 10 and 30 degrees.
        Assert.InRange(arm.transform.eulerAngles.z, 10, 30);

        p.ClickAt(Play.All<ShopBoots>().Single().transform.position);
        Assert.Equal(1, Items.bootsAmount);
        // Boots cost 6.49, so 12 becomes 5.51.
        Assert.Equal(12 - 6.49f, Game.money, 3);
        Assert.Contains("item Boots", p.Show());

        p.ClickAt(Play.All<ShopShotgun>().Single().transform.position);
        // The shotgun costs more than the 5.51 left, so the purchase is refused: stock and money
        // stay unchanged and cantBuySound plays.
        Assert.Equal(0, Items.shotgunAmount);
        Assert.Equal(12 - 6.49f, Game.money, 3);
        Assert.Contains("sound cantBuySound", p.Show());

        // Entering ShopStart again rebuilds the shelf: the boots already owned are no longer
        // offered, while the bear trap still is.
        Game.ChangeGameState(GameManager.GameState.ShopStart);
        p.Wait(0.5f);
        Assert.Empty(Play.All<ShopBoots>());
        Assert.Single(Play.All<ShopBearTrap>());
    }

    [Fact]
    public void MortarKillsTopViewGnomesAndDestroysTheHouse()
    {
        var p = Play.Overview(() => { Play.Give(ItemType.Mortar); Play.Give(ItemType.MortarAmmunition, 8); });
        var manager = GnomeManager.instance;
        var target = manager.gnomesOnLevelGameObjects[0];

        // Key 4 selects the mortar in the overview, and the selection shows as an outline in the
        // item bar.
        p.Key(4);
        Assert.Contains("item Mortar (outlined)", p.Show());
        p.ClickAt(target.transform.position);
        p.Wait(0.1f);
        // The clicked top-view gnome is gone within 0.1 s.
        Assert.True(target == null);
        int left = manager.gnomesOnLevelGameObjects.Count;
        // The blast may take neighbours too, so anywhere from 0 to 7 of the 8 gnomes remain.
        Assert.InRange(left, 0, 7);
        // The prefab list shrinks with the objects, so the level built later holds only the
        // survivors.
        Assert.Equal(left, manager.gnomesOnLevelPrefabs.Count);
        // One shot uses one shell: 8 becomes 7.
        Assert.Equal(7, Items.mortarAmmunitionAmount);
        var screen = p.Show();
        // This sums the counts in the "Gnomes - n" lines, for example 2 from "Fat Gnomes - 2", and
        // expects the survivor total.
        int shown = screen.Split('\n').Where(l => l.Contains("Gnomes - ")).Sum(l => int.Parse(l.Split("- ")[1]));
        Assert.Equal(left, shown);

        for (int shot = 1; shot <= 7; shot++)
        {
            p.Key(4);
            p.ClickAt(new Vector3(5, 2, 0));
            // Each shot at the house costs 15: 85, 70 and so on down to 10 after the sixth. The
            // seventh would reach -5, but health reads 0, and it uses the last of the 7 shells.
            Assert.Equal(shot < 7 ? 100 - 15 * shot : 0, House.health);
        }
        Assert.True(p.WaitFor(() => UIManager.instance.storyUI.activeInHierarchy, 3));
        // Destroying the house ends the run as a win.
        Assert.Contains("text ResultText: YOU WON!", p.Show());
    }

    [Fact]
    public void BearTrapIsPlacedOnceOnAFreeSpotAndKillsAFallingGnome()
    {
        var p = Play.Level(() => Play.Give(ItemType.BearTrap, 2));
        // Here the spared gnomes are the non-floating ones, so only floating gnomes are hit while
        // the test waits for another kind to fall.
        Assert.True(p.Defend(() => Play.Falling().Any(g => !(g is FloatingGnome)), 30, g => !(g is FloatingGnome)));
        var gnome = Play.Falling().First(g => !(g is FloatingGnome));
        float x = gnome.transform.position.x;

        p.Key(2);
        // The trap goes on the ground (y = 0) directly below the chosen gnome.
        p.Mouse(x, 0);
        p.Click();
        Assert.Equal(1, Items.bearTrapAmount);
        p.Key(2);
        p.Mouse(x, 0);
        p.Click();
        // A second trap at the same spot is refused, so the count stays at 1.
        Assert.Equal(1, Items.bearTrapAmount);

        // Every gnome except the chosen one is knocked out until the trap removes it, within 10 s.
        Assert.True(p.Defend(() => gnome == null, 10, g => g == gnome));
        Assert.True(gnome.isHit);
        // The trap kill leaves the run in LevelGame.
        Assert.Equal(GameManager.GameState.LevelGame, Game.gameState);
    }

    [Fact]
    public void ShotgunKillsEveryFallingGnomeWithAShellAndClicksEmptyWithout()
    {
        var p = Play.Level(() => { Play.Give(ItemType.Shotgun); Play.Give(ItemType.ShotgunShell); });
        Assert.True(p.WaitFor(() => Play.Falling().Any(), 30));
        var falling = Play.Falling();

        p.Key(3);
        // The mouse is not moved: one click with a shell removes every gnome falling at that
        // moment.
        p.Click();
        p.Wait(0.5f);
        Assert.All(falling, g => Assert.True(g == null));
        Assert.Equal(0, Items.shotgunShellAmount);

        Assert.True(p.WaitFor(() => Play.Falling().Any(), 30));
        falling = Play.Falling();
        p.Key(3);
        p.Click();
        p.Wait(0.5f);
        // Without a shell the same click removes none and plays the no-ammo sound instead.
        Assert.All(falling, g => Assert.False(g == null));
        Assert.Contains("sound shotgunNoAmmoSound", p.Show());
    }

    [Fact]
    public void GlovesHitEveryFallingGnomeInsideTheRadiusWithOneClick()
    {
        // Places are random: a level may end before two gnomes fall close together, so up to five are played.
        for (int level = 0; level < 5; level++)
        {
            // Each attempt is a fresh run with gloves, which alone give a 0.75 hit radius.
            var p = Play.Level(() => Play.Give(ItemType.BoxingGloves));
            for (float t = 0; t < 60 && Game.gameState == GameManager.GameState.LevelGame; t += Player.Step)
            {
                var falling = Play.Falling().Where(g => !(g is FloatingGnome)).ToArray();
                // A pair is any two non-floating falling gnomes less than 2.2 apart in x and less
                // than 2 apart in y.
                var pair = falling.SelectMany(a => falling.Where(b => b != a), (a, b) => (a, b)).FirstOrDefault(ab =>
                    System.Math.Abs(ab.a.transform.position.x - ab.b.transform.position.x) < 2.2f &&
                    System.Math.Abs(ab.a.transform.position.y - ab.b.transform.position.y) < 2f);
                if (pair.a != null)
                {
                    int hitsA = pair.a.hitCount, hitsB = pair.b.hitCount;
                    // One click at the pair's midpoint has to add exactly one hit to each gnome.
                    p.ClickAt((pair.a.transform.position + pair.b.transform.position) * 0.5f);
                    Assert.Equal(hitsA + 1, pair.a.hitCount);
                    Assert.Equal(hitsB + 1, pair.b.hitCount);
                    return;
                }
                var low = Play.Falling().FirstOrDefault();
                // A gnome below y = -1.5 is knocked out to keep the run from ending before a pair
                // appears. Otherwise one Step is waited.
                if (low != null && low.transform.position.y < -1.5f) p.Hit(low);
                else p.Wait(Player.Step);
            }
        }
        // Reached only after five runs without a pair.
        Assert.Fail("no two falling gnomes came within one radius");
    }

    [Fact]
    public void KeysSelectOnlyItemsInStockAndInTheirState()
    {
        var p = Play.Overview(() => { Play.Give(ItemType.Magnet); Play.Give(ItemType.Mortar); });
        var input = InputManager.instance;

        p.Key(1);
        // The magnet is a level item, so key 1 selects nothing in the overview.
        Assert.False(input.magnetScript.isSelected);
        p.Key(4);
        Assert.Contains("item Mortar (outlined)", p.Show());
        p.Key(4);
        // A second press of 4 removes the outline, so the key toggles the mortar.
        Assert.DoesNotContain("(outlined)", p.Show());

        p.Press("Continue");
        p.WaitFor(() => Game.gameState == GameManager.GameState.LevelGame, 2);
        p.Key(4);
        p.Key(2);
        // In a level, key 4 (an overview item) and key 2 (a bear trap not owned) both select
        // nothing.
        Assert.False(input.mortarScript.isSelected);
        Assert.False(input.bearTrapScript.isSelected);
        p.Key(1);
        var screen = p.Show();
        Assert.Contains("item Magnet (outlined)", screen);
        // The newline after "item Mortar" proves that line has no outline suffix.
        Assert.Contains("item Mortar\n", screen);
    }

    [Fact]
    public void DaysGoOnWithAStoryBeforeDay3SmallGnomesAndMoreGnomesOnDay4()
    {
        var p = Play.Shop();
        // Day 2 is set while the shop shows, so Continue leads to the story that comes before day
        // 3.
        Game.currentLevel = 2;
        p.Press("Continue");
        p.Wait(1);
        Assert.Contains("text StoryText: " + Config_StoryText.newGnomeIntroduction_Text, p.Show());

        p.Press("Continue");
        p.Wait(1.5f);
        var overview = p.Show();
        Assert.Contains("text DayText: Day 3", overview);
        Assert.Contains("Small Gnomes - 10", overview);

        p.Press("Continue");
        // The small gnomes of day 3 have to reach the falling state.
        Assert.True(p.Defend(() => Play.All<SmallGnome>().Any(g => g.gnomeState == Gnome.GnomeState.Falling), 20));

        // Jumping straight to ShopStart and pressing Continue moves on to the day 4 overview.
        Game.ChangeGameState(GameManager.GameState.ShopStart);
        p.Wait(0.5f);
        p.Press("Continue");
        p.Wait(1.5f);
        overview = p.Show();
        Assert.Contains("text DayText: Day 4", overview);
        Assert.Contains("Standard Gnomes - 11", overview);
        Assert.Contains("Small Gnomes - 16", overview);
        Assert.Contains("Final Obesity Gnomes - 2", overview);
    }

    [Fact]
    public void HitsKillsCoinsAndPurchasesPlayTheirSounds()
    {
        var p = Play.Shop(() => Game.AddMoney(15));
        p.ClickAt(Play.All<ShopShotgun>().Single().transform.position);
        p.ClickAt(Play.All<ShopShotgunShell>().Single().transform.position);
        // Exactly two buySound lines, one for each purchase, are expected.
        Assert.Equal(2, p.Show().Split('\n').Count(l => l == "sound buySound"));

        p.Press("Continue");
        p.Wait(1.5f);
        p.Press("Continue");
        Assert.True(p.Defend(() => Play.All<Gnome>().Any(g => g.hitCount > 0), 30));
        Assert.Contains("sound gnomeHitSounds", p.Show());

        Assert.True(p.Defend(() => Play.Coins().Any(), 30));
        p.Defend(() => false, 1.5f);
        p.ClickAt(Play.Coins()[0].transform.position);
        // Clicking a dropped coin plays coinCollectSounds.
        Assert.Contains("sound coinCollectSounds", p.Show());

        Assert.True(p.WaitFor(() => Play.Falling().Any(), 30));
        p.Key(3);
        p.Click();
        p.Wait(0.5f);
        // The shotgun and shell bought in the shop kill the falling gnomes, and gnomeKillSounds
        // plays.
        Assert.Contains("sound gnomeKillSounds", p.Show());
    }
}
