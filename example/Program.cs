// The start: it does Unity's part over the stand-in of stubs/. It loads the Menu scene, then reads
// commands, one a line, until the input ends or the game quits, and prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Menu");
        Engine.Run(0);
        Console.WriteLine(Screen());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Execute(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Carries out one command: a click, a wait, the back key, a slider, a contact or the attack key.
    /// Each but wait takes one frame, as Unity handles input within a frame.
    /// </summary>
    public static void Execute(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        bool numeric = w.Length > 1 && float.TryParse(w[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        if (w.Length == 2 && w[0] == "wait" && numeric)
        {
            Engine.Run(number);
            return;
        }
        if (w.Length == 1 && w[0] == "back") Engine.PressBack();
        else if (w.Length == 2 && w[0] == "attack" && (w[1] == "on" || w[1] == "off")) MoveBehaviour.pantherattack = w[1] == "on";
        else if (w.Length == 3 && w[0] == "slider" && numeric)
        {
            var slider = Find<Slider>(w[1]);
            if (slider == null) return;
            slider.value = number;
        }
        else if (w.Length == 3 && w[0] == "touch")
        {
            Collider a = Find<Collider>(w[1]), b = Find<Collider>(w[2]);
            if (a == null || b == null) return;
            a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
        }
        else if ((w.Length == 2 || w.Length == 3) && !new[] { "wait", "back", "attack", "slider", "touch" }.Contains(w[0]))
        {
            var target = Find<Transform>(w[0]);
            if (target == null) return;
            target.gameObject.SendMessage(w[1], w.Length == 3 ? (int.TryParse(w[2], out int n) ? n : w[2]) : null);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
            return;
        }
        Engine.Run(0);
    }

    static T Find<T>(string name) where T : Component
    {
        var g = Engine.Find(name);
        var found = g?.GetComponent<T>();
        if (found == null) Console.WriteLine(g == null ? $"unknown object {name}" : $"{name} has no {typeof(T).Name}");
        return found;
    }

    /// <summary>
    /// The loaded scene, the time scale, the cars destroyed, then each active object with its active
    /// children in brackets; a Text shows its text, a slider its value, the camera its aiming speed, a
    /// Rigidbody its mass.
    /// </summary>
    public static string Screen() =>
        $"{Engine.scene}, timeScale {Time.timeScale}, carsdestroyed {StaticClass.carsdestroyed}: " + string.Join(" ", Engine.roots.Where(g => g.activeSelf).Select(g => Show(g.transform)));

    static string Show(Transform t)
    {
        var text = t.GetComponent<Text>();
        var slider = t.GetComponent<Slider>();
        var camera = t.GetComponent<ThirdPersonOrbitCamBasic>();
        var body = t.GetComponent<Rigidbody>();
        var children = t.Where(c => c.gameObject.activeSelf).Select(Show).ToList();
        return t.gameObject.name + (text != null ? $" \"{text.text}\"" : "") + (slider != null ? " " + slider.value : "")
            + (camera != null ? " aiming " + camera.horizontalAimingSpeed : "") + (body != null ? " mass " + body.mass : "")
            + (t.position.Equals(default(Vector3)) ? "" : " at " + t.position)
            + (children.Count > 0 ? "[" + string.Join(" ", children) + "]" : "");
    }
}
