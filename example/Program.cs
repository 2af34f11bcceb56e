/*
 * Runs the game from a console. Main builds and loads the scene through Launch, prints the screen
 * size and the action list, then passes each input line to Act until the input ends. Act splits a
 * line into words and looks up the object named by the second word. It then sends a press, drag,
 * slider value or pointer move followed by one frame, runs frames for a wait, or prints the active
 * hierarchy through Show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the scene, runs the frame loop and hands on the player's typed actions,
/// one a line, until the input ends. "deleteAll" on the command line ticks TutorialControl.deleteAll.
/// </summary>
public static class Program
{
    private const string Usage = "tap NAME, drag NAME X Y, slide NAME VALUE, mouse X Y, wait SECONDS or show";

    public static void Main(string[] args)
    {
        // Only an argument equal to "deleteAll" counts.
        Launch(args.Contains("deleteAll"));
        Console.WriteLine("Screen " + Camera.ScreenWidth + " x " + Camera.ScreenHeight + "; actions: " + Usage);
        string line;
        while ((line = Console.ReadLine()) != null)
            Act(line);
    }

    public static void Launch(bool deleteAll)
    {
        // Build must fill every field before Load sends Awake and OnEnable. The first Frame then
        // gives each active script its Start before any action is read.
        Scene.Build(deleteAll);
        Engine.Load();
        Engine.Frame();
    }

    /// <summary>Does one typed action; a press, drag, slide or pointer move is followed by a frame.</summary>
    public static void Act(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The lookup runs for every action, even for mouse and wait, whose second word is a
        // number. Only tap, drag and slide use the target.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        try
        {
            // Empty entries are dropped, so only a blank or all-space line gives null. It returns
            // with no frame.
            switch (words.FirstOrDefault())
            {
                case null:
                    return;
                case "tap" when words.Length == 2 && target != null:
                    Engine.Tap(target);
                    break;
                case "drag" when words.Length == 4 && target != null:
                    Engine.Drag(target, new Vector2(Number(words[2]), Number(words[3])));
                    break;
                // The null-conditional turns a missing object into a failed guard, so the line
                // falls to the usage message instead of throwing.
                case "slide" when words.Length == 3 && target?.GetComponent<Slider>() != null:
                    target.GetComponent<Slider>().value = Number(words[2]);
                    break;
                case "mouse" when words.Length == 3:
                    // Only the pointer moves here. A later tap or drag starts its press from this
                    // point.
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
                    break;
                case "wait" when words.Length == 2:
                    // Run does its own frames: "wait 1" rounds 1 / 0.02 to 50 frames. The return
                    // skips the extra frame below.
                    Engine.Run(Number(words[1]));
                    return;
                case "show" when words.Length == 1:
                    foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null))
                        Show(root.transform, "");
                    return;
                default:
                    Console.WriteLine("Can't read \"" + line + "\" (" + Usage + ", NAME being an object shown)");
                    return;
            }
            // One frame after each action lets Update and due coroutines react to it.
            Engine.Frame();
        }
        catch (FormatException)
        {
            Console.WriteLine("Can't read \"" + line + "\": not a number");
        }
        catch (Exception e)
        {
            // As the engine's event system does, a script's exception is printed and play goes on.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>
    /// The invariant culture reads "0.5" the same in every locale, while "0,5" throws
    /// FormatException.
    /// </summary>
    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>An active object and what it shows, then its active children indented under it.</summary>
    private static void Show(Transform transform, string indent)
    {
        if (!transform.gameObject.activeSelf)
            return;
        var parts = new List<string> { indent + transform.gameObject.name };
        foreach (Component component in transform.gameObject.GetComponents<Component>())
        {
            switch (component)
            {
                case Text text:
                    parts.Add("text=\"" + text.text + "\"");
                    break;
                case Image image:
                    parts.Add(image.enabled ? "sprite=" + (image.sprite?.name ?? "none") + " color=" + image.color : "image off");
                    break;
                case SpriteRenderer drawing:
                    parts.Add(drawing.enabled ? "sprite=" + (drawing.sprite?.name ?? "none") : "sprite off");
                    break;
                case MeshRenderer mesh:
                    parts.Add("peel=" + string.Join("/", mesh.materials.Select(m => m.GetFloat("_Cutoff").ToString("0.00", CultureInfo.InvariantCulture))));
                    break;
                case Slider slider:
                    parts.Add("value=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
                    break;
                case Button button:
                    parts.Add(button.interactable ? "interactable" : "not interactable");
                    break;
                case RectTransform rect:
                    parts.Add("at " + rect.anchoredPosition);
                    break;
                // RectTransform is matched first. A plain Transform is printed only when it lies
                // off the origin in x or y.
                case Transform plain when plain.position.x != 0 || plain.position.y != 0:
                    parts.Add("at " + plain.position);
                    break;
            }
        }
        Console.WriteLine(string.Join(" ", parts));
        for (int i = 0; i < transform.childCount; i++)
            Show(transform.GetChild(i), indent + "  ");
    }
}
