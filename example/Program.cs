using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts scene 0 (or the scene named) and runs the typed commands that scenes.md lists.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        StandIn.LoadScene(args.Length > 0 ? args[0] : (object)0);
        string line;
        while (!StandIn.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string objectName = string.Join(" ", words.Skip(1).Take(words.Length - 2));
        switch (words[0])
        {
            case "frames":
                for (int i = 0; i < int.Parse(words[1]) && !StandIn.QuitRequested; i++)
                {
                    StandIn.Step();
                }
                break;
            case "press":
            case "release":
                if (Enum.TryParse(words[1], out KeyCode key))
                {
                    Input.Set(key, words[0] == "press");
                }
                else
                {
                    StandIn.Out.WriteLine("unknown key " + words[1]);
                }
                break;
            case "mouse":
                Input.MoveMouse(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "send":
                GameObject target = GameObject.Find(objectName);
                if (target == null || !StandIn.Send(target, words[^1]))
                {
                    StandIn.Out.WriteLine($"nothing answers {words[^1]} on {objectName}");
                }
                break;
            case "slide":
                Slider slider = GameObject.Find(objectName)?.GetComponent<Slider>();
                if (slider == null)
                {
                    StandIn.Out.WriteLine("no slider " + objectName);
                    break;
                }
                slider.value = float.Parse(words[^1], CultureInfo.InvariantCulture);
                if (Scenes.Wiring.TryGetValue(slider, out var wire))
                {
                    StandIn.Send(wire.Target, wire.Method);
                }
                break;
            case "show":
                StandIn.Out.WriteLine($"scene {StandIn.ActiveScene} time {Time.time:0.00} timeScale {Time.timeScale:0.##} cursor {Cursor.lockState} volume {AudioListener.volume:0.##}");
                foreach (GameObject root in StandIn.Objects.Where(o => o.transform.parent == null).ToArray())
                {
                    Show(root, 0);
                }
                break;
            default:
                StandIn.Out.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    private static void Show(GameObject gameObject, int depth)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        string line = new string(' ', depth * 2) + gameObject.name + (gameObject.tag == "Untagged" ? "" : $" [{gameObject.tag}]");
        line += $" at {gameObject.transform.position} facing {gameObject.transform.forward}";
        Slider slider = gameObject.GetComponent<Slider>();
        Image image = gameObject.GetComponent<Image>();
        string text = gameObject.GetComponent<Text>()?.text;
        TextMeshProUGUI mesh = gameObject.GetComponent<TextMeshProUGUI>();
        line += slider != null ? $" value {slider.value:0.##}" : "";
        line += image != null ? $" fill {image.fillAmount:0.##} alpha {image.color.a:0.##}" : "";
        line += text != null || mesh != null ? $" text \"{text ?? mesh.text}\"" : "";
        line += mesh != null && !mesh.enabled ? " hidden" : "";
        StandIn.Out.WriteLine(line);
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Show(gameObject.transform.GetChild(i).gameObject, depth + 1);
        }
    }
}
