using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Passes the player's input to the engine, running frames of 1/60 s, and prints the screen.
/// </summary>
public class Player
{
    public const float Step = 1f / 60;
    int soundsShown;

    /// <summary>Starts the game at scene 0.</summary>
    public Player()
    {
        Scenes.Register();
        Engine.Start(0);
        Wait(0.1f);
    }

    public void Mouse(float x, float y)
    {
        Engine.SetPointer(new Vector2(x, y));
        Engine.Frame(Step);
    }

    public void Click()
    {
        Engine.Click();
        Engine.Frame(Step);
    }

    public void Key(int number)
    {
        Engine.PressKey(KeyCode.Alpha0 + number);
        Engine.Frame(Step);
    }

    /// <summary>Points at the shown button and clicks it; false when no such button is shown.</summary>
    public bool Press(string name)
    {
        var button = ShownButtons().FirstOrDefault(b => b.name == name);
        if (button == null) return false;
        foreach (var handler in button.GetComponents<IPointerEnterHandler>()) handler.OnPointerEnter(new PointerEventData());
        if (button.interactable) button.onClick.Invoke();
        Engine.Frame(Step);
        return true;
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step) && !Engine.QuitRequested; i++) Engine.Frame(Step);
    }

    static Button[] ShownButtons() =>
        Engine.Objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<Button>()).Where(b => b != null).ToArray();

    static string At(Vector3 p) => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", p.x, p.y);

    /// <summary>What the player sees, then an empty line.</summary>
    public string Show()
    {
        var screen = new StringBuilder();
        var ui = UIManager.instance;
        foreach (var s in new[] { ui.mainMenuUI, ui.storyUI, ui.levelOverviewUI, ui.levelGameUI, ui.shopUI, ui.moneyUI, ui.itemUI })
            if (s.activeInHierarchy) screen.AppendLine("screen " + s.name);
        var shown = Engine.Objects.Where(go => go.activeInHierarchy).ToArray();
        foreach (var text in shown.Select(go => go.GetComponent<TMP_Text>()).Where(t => t != null))
            screen.AppendLine($"text {text.name}: {text.text}");
        foreach (var button in ShownButtons())
            screen.AppendLine("button " + button.name + (button.interactable ? "" : " (not interactable)"));
        foreach (var item in new[] { ui.magnet, ui.boots, ui.boxingGloves, ui.bearTrap, ui.shotgun, ui.mortar })
            if (item.activeInHierarchy) screen.AppendLine("item " + item.name + (item.transform.Find("Outline").gameObject.activeInHierarchy ? " (outlined)" : ""));
        foreach (var use in ui.itemUI.transform.Cast<Transform>().Where(t => t.name.EndsWith("Button") && t.gameObject.activeInHierarchy))
            screen.AppendLine("use " + use.name);
        foreach (var slider in shown.Select(go => go.GetComponent<Slider>()).Where(s => s != null))
            screen.AppendLine($"slider {slider.name}: {slider.value}");
        var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        foreach (var go in shown.Where(go => go.scene == scene && go.GetComponents<Collider2D>().Any(c => c.enabled)))
        {
            var owner = go.transform.parent;
            bool part = owner != null && go.GetComponent<Rigidbody2D>() == null && owner.GetComponent<Rigidbody2D>() != null;
            screen.AppendLine($"object {(part ? owner.name + "/" : "")}{go.name} {go.tag} {At(go.transform.position)}");
        }
        var played = AudioManager.instance.audioSource.clipsPlayed;
        foreach (var clip in played.Skip(soundsShown)) screen.AppendLine("sound " + clip.name);
        soundsShown = played.Count;
        return screen.AppendLine().ToString();
    }

    /// <summary>Carries out one typed command; what it prints, or a line starting with ? when it can't.</summary>
    public string Execute(string line)
    {
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        var args = words.Skip(1).ToArray();
        float[] numbers = args.Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        switch (words[0])
        {
            case "mouse" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                Mouse(numbers[0], numbers[1]);
                return "";
            case "click" when args.Length == 0:
                Click();
                return "";
            case "key" when args.Length == 1 && int.TryParse(args[0], out int n) && n >= 0 && n <= 9:
                Key(n);
                return "";
            case "press" when args.Length == 1:
                return Press(args[0]) ? "" : $"? no button {args[0]} is shown\n";
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                Wait(numbers[0]);
                return "";
            case "show" when args.Length == 0:
                return Show();
            case "mouse":
            case "click":
            case "key":
            case "press":
            case "wait":
            case "show":
                return $"? bad arguments: {line.Trim()}\n";
            default:
                return $"? unknown command: {words[0]}\n";
        }
    }
}
