/*
 * Turns typed commands into script calls and frames. Execute splits a line into words and
 * dispatches on the first. Clicks are found and invoked by reflection, and stick and drag gestures
 * go to pointer handlers, each inside one Engine.Step frame, while wait runs the loop for a span.
 * Missing words, bad numbers and unknown names end as a short message rather than an exception.
 * Show writes the scene as text: active panels, enabled labels and images, the menu state and the
 * hero's state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Turns a player's typed line into the scripts' own calls, as Unity's buttons, touches and keys
/// would, or into frames of the game loop.
/// </summary>
public static class Commands
{
    public const string Help = "commands: click <Name>.<Method> [argument] | stick <x> <y> | turn <dx> <dy> | spin <dx> <dy> | key <KeyCode> | wait <seconds> | show";

    // The scripts that the scenes' buttons call; no other script takes a click.
    static readonly string[] buttonScripts = { "MainMenu", "GameManager", "HeroController" };

    // Runs one line; returns what to print, or null.
    public static string Execute(string line)
    {
        // Repeated spaces give no empty words; a blank line yields nothing to print.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        try
        {
            switch (words[0])
            {
                case "click":
                    // A missing target word throws IndexOutOfRangeException, which the handler
                    // below turns into a message.
                    return Click(words[1], words.Length > 2 ? words[2] : null);
                case "stick":
                    return Stick(Number(words[1]), Number(words[2]));
                case "turn":
                    return Drag(Find<PlayerTurn>(), Number(words[1]), Number(words[2]));
                case "spin":
                    return Drag(Find<RotateSpin>(), Number(words[1]), Number(words[2]));
                case "key":
                    // An unknown key name makes Enum.Parse throw ArgumentException; a valid press
                    // is followed by one frame.
                    Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                    Engine.Step();
                    return null;
                case "wait":
                    Engine.Run(Number(words[1]));
                    return null;
                case "show":
                    return Show();
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return "can't do that here: " + line;
        }
        return "unknown command: " + line + "\n" + Help;
    }

    static float Number(string word)
    {
        // Invariant culture, so 0.5 parses the same under any locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // A control that is shown: the first of that class on an active object. A hidden one takes no touch.
    static T Find<T>() where T : Component
    {
        return Object.FindObjectOfType<T>();
    }

    static string Click(string target, string argument)
    {
        // MainMenu.Play splits into the class and the method; a target with no dot leaves parts[1]
        // out of range.
        string[] parts = target.Split('.');
        // The first script of that class in the scene, active or not, as a button's target would be.
        var component = buttonScripts.Contains(parts[0]) ? Engine.Objects.Select(g => g.GetComponent(parts[0])).FirstOrDefault(c => c != null) : null;
        // A method matches by name and by parameter count: none without an argument, one with it.
        var method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null) return "no button " + target + (argument == null ? "" : " taking an argument") + " here";
        var parameter = method.GetParameters().FirstOrDefault();
        // Int parameters get the argument parsed invariantly, others the raw string; a bad number
        // throws here, before any frame runs.
        object[] arguments = parameter == null ? null
            : new[] { parameter.ParameterType == typeof(int) ? (object)int.Parse(argument, CultureInfo.InvariantCulture) : argument };
        Engine.Step(() => method.Invoke(component, arguments));
        return null;
    }

    // Each touch or click takes one frame. Holds the stick at (x, y) pixels from its centre; (0, 0)
    // lets go.
    static string Stick(float x, float y)
    {
        var stick = Find<JoystickLeft>();
        if (stick == null) return "no joystick here";
        var touch = new PointerEventData { position = (Vector2)stick.transform.position + new Vector2(x, y) };
        Engine.Step(() =>
        {
            // Only an exact (0, 0) lifts the finger; any other offset presses and drags in the
            // same frame, so stick 50 0 holds the stick 50 pixels right of centre.
            if (x == 0 && y == 0)
            {
                stick.OnPointerUp(touch);
                return;
            }
            stick.OnPointerDown(touch);
            stick.OnDrag(touch);
        });
        return null;
    }

    // A finger put down on the element's centre, moved by (dx, dy) pixels and lifted.
    static string Drag(Component target, float dx, float dy)
    {
        if (target == null) return "nothing to drag here";
        Vector2 from = target.transform.position;
        var down = new PointerEventData { position = from };
        var moved = new PointerEventData { position = from + new Vector2(dx, dy) };
        // Events go in a real gesture's order: down, begin, drag, end and up. Only the drag
        // handler is required; the other handlers are skipped when the target lacks them.
        Engine.Step(() =>
        {
            (target as IPointerDownHandler)?.OnPointerDown(down);
            (target as IBeginDragHandler)?.OnBeginDrag(down);
            ((IDragHandler)target).OnDrag(moved);
            (target as IEndDragHandler)?.OnEndDrag(moved);
            (target as IPointerUpHandler)?.OnPointerUp(moved);
        });
        return null;
    }

    public static string Show()
    {
        var text = new StringBuilder("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n");
        // Only a root object named Canvas counts as the canvas.
        var canvas = Engine.Objects.FirstOrDefault(g => g.name == "Canvas" && g.transform.parent == null);
        if (canvas != null)
        {
            // Lists only direct children whose own active flag is set and whose names start with
            // Panel.
            var panels = Enumerable.Range(0, canvas.transform.childCount).Select(canvas.transform.GetChild)
                .Where(t => t.gameObject.activeSelf && t.name.StartsWith("Panel")).Select(t => t.name);
            text.AppendLine("panels: " + string.Join(", ", panels));
        }
        // Newlines become spaces so each label prints on one line.
        foreach (var label in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
        {
            text.AppendLine("  " + label.transform.parent.name + "/" + label.name + ": " + label.text.Replace("\n", " "));
        }
        var images = Object.FindObjectsOfType<Image>().Where(i => i.enabled)
            .Select(i => i.transform.parent.name + "/" + i.name + (i.sprite != null ? "=" + i.sprite.name : ""));
        text.AppendLine("images: " + string.Join(", ", images));
        var menu = Object.FindObjectOfType<MainMenu>();
        if (menu != null) text.AppendLine("menu open: " + string.Join(", ", menu.GetComponent<Animator>().TrueBools));
        var hero = Object.FindObjectOfType<HeroHealth>();
        if (hero != null)
        {
            // FindObjectsOfType skips inactive objects, so among the hero's guns, all built
            // inactive, it sees only those made active.
            var gun = Object.FindObjectsOfType<WeaponDetails>().FirstOrDefault(w => w.GetComponentInParent<HeroHealth>() != null);
            // Facing is the yaw in degrees, rounded to a whole number.
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "hero: position {0}, facing {1:F0}, health {2}, gun {3}",
                hero.transform.position, hero.transform.eulerAngles.y, hero.currentHealth, gun != null ? gun.name : "none"));
            var blips = Object.FindObjectsOfType<Image>().Where(i => i.name.StartsWith("Blip")).Select(i => i.rectTransform.anchoredPosition.ToString());
            text.AppendLine("radar: " + string.Join(" ", blips));
        }
        // Trims the newline the last AppendLine left.
        return text.ToString().TrimEnd();
    }
}
