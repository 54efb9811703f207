using System;
using System.Linq;
using UnityEngine;

/// <summary>Reaching a screen by the player's own input, and pointing at what the screen shows.</summary>
static class Play
{
    /// <summary>Main menu, Play, the opening story (where setup runs), Continue: the overview.</summary>
    public static Player Overview(Action setup = null)
    {
        var p = new Player();
        p.Press("Play");
        p.Wait(1);
        setup?.Invoke();
        p.Press("Continue");
        p.Wait(1.5f);
        return p;
    }

    public static Player Level(Action setup = null)
    {
        var p = Overview(setup);
        p.Press("Continue");
        p.WaitFor(() => GameManager.instance.gameState == GameManager.GameState.LevelGame, 2);
        return p;
    }

    /// <summary>The story after day 1 leads to the shop.</summary>
    public static Player Shop(Action setup = null) => Overview(() => { GameManager.instance.currentLevel = 1; setup?.Invoke(); });

    public static bool WaitFor(this Player p, Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Player.Step) p.Wait(Player.Step);
        return done();
    }

    public static T[] All<T>() => Engine.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<T>()).ToArray();

    public static Gnome[] Falling() =>
        All<Gnome>().Where(g => g.gnomeState == Gnome.GnomeState.Falling && !g.isHit).OrderBy(g => g.transform.position.y).ToArray();

    public static Coin[] Coins() => All<Coin>().Where(c => c.GetComponent<Collider2D>().enabled).ToArray();

    public static void ClickAt(this Player p, Vector3 at)
    {
        p.Mouse(at.x, at.y);
        p.Click();
    }

    /// <summary>Clicks the gnome, or the mushroom of a floating gnome that still has it.</summary>
    public static void Hit(this Player p, Gnome g) =>
        p.ClickAt(g.transform.position + (g is FloatingGnome f && !f.isMushroomHit ? Vector3.up : Vector3.zero));

    /// <summary>Knocks out the lowest falling gnome but spared ones, click by click, until done.</summary>
    public static bool Defend(this Player p, Func<bool> done, float seconds, Func<Gnome, bool> spared = null)
    {
        for (float t = 0; t < seconds && !done(); t += 2 * Player.Step)
        {
            var g = Falling().FirstOrDefault(f => spared == null || !spared(f));
            if (g != null) p.Hit(g);
            else p.Wait(2 * Player.Step);
        }
        return done();
    }

    public static void Give(ItemManager.ItemType item, int count = 1)
    {
        for (int i = 0; i < count; i++) ItemManager.instance.AddItem(item);
    }
}
