// The start, standing in for the Unity player: serves the content as the platform, plays one behaviour
// and takes the user's clicks as typed commands, printing the log and the scene after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Player : IDisposable
{
    readonly Platform platform;

    public bool Ended { get; private set; }

    public Player(string content)
    {
        platform = new Platform(content);
        Environment.SetEnvironmentVariable("PLATFORM_URL", platform.Url);
    }

    public static void Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: Player BEHAVIOUR [CONTENT]");
            Environment.Exit(2);
        }
        using Player player = new Player(args.Length > 1 ? args[1] : "stubs/content");
        Console.Write(player.Start(args[0]));
        string line;
        while (!player.Ended && (line = Console.ReadLine()) != null)
            Console.Write(player.Do(line));
    }

    public string Start(string behaviour)
    {
        Type type = typeof(menu).Assembly.GetType(behaviour) ?? throw new ArgumentException("no behaviour " + behaviour);
        Engine.Load(type);
        Ended = false;
        return Play(0);
    }

    public string Do(string command)
    {
        string[] words = command.TrimEnd('\r').Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        int frames = 1;
        Engine.Catch(() =>
        {
            switch (words[0])
            {
                case "type":
                    string[] typed = rest.Split(' ', 2);
                    GameObject.Find(typed[0]).GetComponent<InputField>().text += typed[1];
                    break;
                case "mouse":
                    float[] xy = rest.Split(' ').Select(Number).ToArray();
                    Input.mousePosition = new Vector3(xy[0], xy[1], 0);
                    break;
                case "wait":
                    frames = (int)Math.Ceiling(Number(rest) / Engine.Step);
                    break;
                default:
                    Call(words[0], rest);
                    break;
            }
        });
        return Play(Math.Max(1, frames));
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Call(string name, string arg)
    {
        MethodInfo method = Engine.Behaviour.GetType().GetMethod(name) ?? throw new MissingMethodException(name);
        object[] args = method.GetParameters().Select(p =>
            p.ParameterType == typeof(int) ? int.Parse(arg)
            : p.ParameterType == typeof(GameObject) ? GameObject.Find(arg)
            : (object)arg).ToArray();
        method.Invoke(Engine.Behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    // Runs the frames, replays the behaviour when its own scene is requested, and prints.
    string Play(int frames)
    {
        Engine.Run(frames);
        string requested = Engine.RequestedScene;
        if (requested == Engine.ActiveScene)
        {
            Engine.Load(Engine.Behaviour.GetType());
            Engine.Run(0);
        }
        else if (requested != null)
            Ended = true;

        StringBuilder print = new StringBuilder();
        foreach (string line in Engine.Output)
            print.AppendLine(line);
        Engine.Output.Clear();
        if (requested != null)
            print.AppendLine("scene: " + requested);
        foreach (GameObject o in Engine.Objects)
        {
            List<string> shown = new List<string> { o.name };
            if (!o.activeSelf)
                shown.Add("inactive");
            foreach (Component component in o.components)
                switch (component)
                {
                    case Text text:
                        shown.Add("text=\"" + text.text.Replace("\n", "\\n") + "\"");
                        break;
                    case InputField field:
                        shown.Add("text=\"" + field.text.Replace("\n", "\\n") + "\"");
                        break;
                    case Button button when !button.interactable:
                        shown.Add("interactable=False");
                        break;
                    case RawImage image when image.texture != null:
                        shown.Add("texture=" + image.texture.name);
                        break;
                    case Animator animator when animator.given.Count > 0:
                        shown.Add("anim=" + string.Join(",", animator.given));
                        animator.given.Clear();
                        break;
                    case AudioSource source when source.played.Count > 0:
                        shown.Add("played=" + string.Join(",", source.played));
                        source.played.Clear();
                        break;
                }
            print.AppendLine(string.Join(" ", shown));
        }
        return print.AppendLine().ToString();
    }

    public void Dispose() => platform.Dispose();
}
