/*
 * Tests the rules behind the jobs by setting fields on the game's singletons and calling their
 * methods directly, using a Player only to start the game or let simulated time pass. The rules
 * covered are gnome ordering and placement, coin splitting, day sizes, state transitions, the item
 * bar, the hit radius and the cunning dodge. The assembly attribute turns off parallel test runs
 * for both test classes, which share the static singletons and Engine.Objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using ItemType = ItemManager.ItemType;
using State = GameManager.GameState;
using Result = GameManager.GameResult;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The rules that the jobs rest on, through the game's own classes in the started game.</summary>
public class RuleTests
{
    static GameManager Game => GameManager.instance;

    [Fact]
    public void GnomeOrderRanksTopViewOffsetsFromFiveSmallestFirst()
    {
        new Player();
        var manager = GnomeManager.instance;
        manager.gnomePositions = new List<Vector2> { new Vector2(2, 0), new Vector2(-1, 3), new Vector2(0.5f, -1) };
        // The expected values fit five plus the number of other offsets with an x no larger: -1
        // has none and gets 5, 0.5 has one and gets 6, 2 has two and gets 7.
        Assert.Equal(new[] { 7, 5, 6 }, manager.GnomeOrder());

        manager.gnomePositions = new List<Vector2> { new Vector2(1, 0), new Vector2(1, 2) };
        // With equal x each offset counts the other, so both get 6.
        Assert.Equal(new[] { 6, 6 }, manager.GnomeOrder());
    }

    [Fact]
    public void LevelGnomesStandWhereTheTopViewPlacedThemTurnedIntoTheSideView()
    {
        var p = Play.Overview();
        var offsets = GnomeManager.instance.gnomePositions.ToArray();
        var order = GnomeManager.instance.GnomeOrder();
        p.Press("Continue");
        p.WaitFor(() => Game.gameState == State.LevelGame, 2);

        // Top-view zone 6 x 4 and side-view zone 12 x 2 centred at (0, 2.75): x = -3 top y, y = top x / 3.
        var gnomes = Play.All<Gnome>();
        // The gnomes come back in the same order as gnomePositions, so index i pairs each gnome
        // with its offset.
        Assert.Equal(offsets.Length, gnomes.Length);
        for (int i = 0; i < gnomes.Length; i++)
        {
            // For example, the offset (1, 0.5) gives x = -1.5 and y = 2.75 + 1/3 ≈ 3.083.
            Assert.Equal(-3 * offsets[i].y, gnomes[i].transform.position.x, 3);
            Assert.Equal(2.75f + offsets[i].x / 3, gnomes[i].transform.position.y, 3);
            // The standing sprite sorts at minus the gnome's order, so order 7 gives -7.
            Assert.Equal(-order[i], gnomes[i].gnomeStanding.GetComponentInChildren<SpriteRenderer>().sortingOrder);
        }
    }

    [Fact]
    public void DropCoinsAddUpExactlyToTheMoneyOfTheGnome()
    {
        var p = Play.Level();
        // Two Steps into the level, each gnome's drop coins are expected to be ready.
        p.Wait(2 * Player.Step);
        var gnomes = Play.All<Gnome>();
        Assert.Contains(gnomes, g => g.moneyDropAmount == 3f);
        foreach (var g in gnomes)
            Assert.Equal(g.moneyDropAmount, g.dropCoins.Sum(c => c.GetComponent<Coin>().coinValue), 3);

        var gnome = gnomes[0];
        gnome.moneyDropAmount = 0.7f;
        var manager = GnomeManager.instance;
        // Largest coin first: the coins still used after the large ones no longer fit keep their values.
        foreach (var coins in new[] { manager.coinPrefabs, manager.coinPrefabs.Reverse().ToArray() })
        {
            manager.coinPrefabs = coins;
            // The list is cleared so that the sum counts only the coins from this call.
            gnome.dropCoins.Clear();
            gnome.AddDropCoins();
            Assert.Equal(0.7f, gnome.dropCoins.Sum(c => c.GetComponent<Coin>().coinValue), 3);
        }
    }

    [Fact]
    public void EachDayBringsItsGnomesAndOneMoreOfEachTypeEveryDayAfterDay3()
    {
        new Player();
        var manager = GnomeManager.instance;
        // Days 1 to 3 have 8, 14 and 30 gnomes. Days 4 and 5 add 6 per day past day 3: 47 and 53.
        int[] expected = { 8, 14, 30, 41 + 6, 41 + 12 };
        for (int day = 1; day <= 5; day++)
        {
            Game.currentLevel = day;
            manager.PrepareLevelGnomes();
            Assert.Equal(expected[day - 1], manager.gnomesOnLevelPrefabs.Count);
        }
    }

    [Fact]
    public void NextGameStateFollowsTheStateTheResultAndTheDay()
    {
        var p = new Player();
        var cases = new (State from, Result result, int day, State to)[]
        {
            (State.MainMenu, Result.None, 0, State.Story),
            (State.Story, Result.None, 0, State.LevelOverview),
            (State.Story, Result.None, 1, State.Shop),
            (State.Story, Result.None, 2, State.LevelOverview),
            (State.Story, Result.Lose, 2, State.MainMenu),
            (State.LevelOverview, Result.None, 1, State.LevelGame),
            (State.LevelOverview, Result.Win, 1, State.Story),
            (State.LevelGame, Result.None, 1, State.Story),
            (State.LevelGame, Result.None, 2, State.Shop),
            (State.LevelGame, Result.Lose, 2, State.Story),
            (State.Shop, Result.None, 2, State.Story),
            (State.Shop, Result.None, 3, State.LevelOverview),
        };
        foreach (var c in cases)
        {
            // All three inputs are set directly for each case. The state is read only after one
            // simulated second.
            Game.gameState = c.from;
            Game.gameResult = c.result;
            Game.currentLevel = c.day;
            Game.NextGameState();
            p.Wait(1);
            Assert.Equal(c.to, Game.gameState);
        }
    }

    [Fact]
    public void ItemBarShowsOwnedIconsAndTheUseButtonsOfTheState()
    {
        Play.Overview();
        var ui = UIManager.instance;
        // Finds a child of the item bar by name and reports whether it is active.
        bool Shown(string name) => ui.itemUI.transform.Find(name).gameObject.activeInHierarchy;

        ui.UpdateItems();
        Assert.False(Shown("ItemGradient"));
        Assert.False(Shown("Magnet"));
        Play.Give(ItemType.Magnet);
        Play.Give(ItemType.Mortar);
        // Giving items shows them with no further UpdateItems call.
        Assert.True(Shown("ItemGradient") && Shown("Magnet") && Shown("Mortar"));
        Assert.False(Shown("Boots"));

        // The use buttons depend on the state, not on stock: the shotgun and bear trap buttons
        // show even though neither is owned.
        var expected = new Dictionary<State, string[]>
        {
            { State.LevelGameStart, new[] { "MagnetButton", "ShotgunButton", "BearTrapButton" } },
            { State.LevelOverviewStart, new[] { "MortarButton" } },
            { State.Shop, new string[0] },
        };
        foreach (var pair in expected)
        {
            Game.gameState = pair.Key;
            ui.UpdateItems();
            foreach (var button in new[] { "MagnetButton", "ShotgunButton", "BearTrapButton", "MortarButton" })
                Assert.Equal(pair.Value.Contains(button), Shown(button));
        }
        Game.gameState = State.Story;
        ui.UpdateItems();
        // The story state shows no use buttons.
        Assert.False(Shown("MortarButton"));
        Assert.False(Shown("MagnetButton"));
    }

    [Fact]
    public void HitRadiusGrowsWithGlovesAndBootsAndCountsOnlyOneOfEach()
    {
        new Player();
        var hit = InputManager.instance.hitScript;
        void Expect(float radius)
        {
            // The radius is recomputed before each check of the hit object.
            ItemManager.instance.UpdateHitRadius();
            Assert.True(hit.hasHitRadius);
            Assert.True(hit.gameObject.activeInHierarchy);
            Assert.Equal(radius, hit.GetComponent<CircleCollider2D>().radius, 3);
        }

        Play.Give(ItemType.Boots);
        Expect(0.75f);
        Play.Give(ItemType.BoxingGloves);
        // Boots alone give 0.75, and boots with gloves give 1.5.
        Expect(1.5f);
        Play.Give(ItemType.BoxingGloves);
        Expect(0.75f);
        ItemManager.instance.RemoveItem(ItemType.Boots);
        ItemManager.instance.UpdateHitRadius();
        Assert.False(hit.hasHitRadius);
    }

    [Fact]
    public void CunningGnomeDodgesItsFirstHitAndIsKnockedOutByTheSecond()
    {
        // Day 2 is set in setup because its level has cunning gnomes, which day 1 lacks.
        var p = Play.Level(() => Game.currentLevel = 2);
        // Untouched cunning gnomes are spared while the others are knocked out, until one of them
        // is falling.
        Assert.True(p.Defend(() => Play.Falling().Any(g => g is CunningGnome && g.hitCount == 0), 40, g => g is CunningGnome && g.hitCount == 0));
        var cunning = Play.Falling().First(g => g is CunningGnome && g.hitCount == 0);
        float x = cunning.transform.position.x;

        while (cunning.hitCount == 0 && cunning != null) p.Hit(cunning);
        // The first hit counts but does not knock the gnome out.
        Assert.False(cunning.isHit);
        p.Wait(0.6f);
        // Within 0.6 s it moves 1.5 in x, in either direction, checked to 2 decimals.
        Assert.Equal(1.5f, System.Math.Abs(cunning.transform.position.x - x), 2);
        while (!cunning.isHit && cunning != null) p.Hit(cunning);
        Assert.Equal(2, cunning.hitCount);
    }
}
