// The Player: boots the game, turns command lines into input and runs frames.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// This counts SceneLoaded events; Step compares the count before and after a frame to see
    /// whether that frame loaded a scene.
    /// </summary>
    static int loads;

    // Starts the world afresh at the boot scene SOMII, which opens Title.
    public static void Boot()
    {
        Engine.Reset();
        Scenes.Register();
        // The handler is added after Engine.Reset, so it survives that reset.
        Engine.SceneLoaded += name =>
        {
            loads++;
            Console.WriteLine("scene " + name);
        };
        Engine.LoadScene("SOMII");
        // Boot runs two frames outright rather than checking loads as Step does.
        Engine.Frame();
        Engine.Frame();
    }

    // Opens a scene from a booted world, as the game's own LoadScene does.
    public static void Open(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    public static void Execute(string line)
    {
        // Anything after '#' is dropped, so "click Button_Ok # next" runs as "click Button_Ok".
        int hash = line.IndexOf('#');
        if (hash >= 0)
            line = line.Substring(0, hash);
        // Splitting into at most three parts keeps spaces in the last one, so "type
        // InputField_Name a b" sets the text to "a b".
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        try
        {
            // The raw line is passed too, because press, move and release need a fourth word that
            // w cannot hold.
            Apply(w, line);
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(line.Trim() + ": " + e.Message);
            return;
        }
        // Wait and show only read or pass time; every other applied command is followed by one
        // Step.
        if (w[0] != "wait" && w[0] != "show")
            Step();
    }

    // Sets what the command says for the next frame, or waits, or shows.
    static void Apply(string[] w, string line)
    {
        switch (w[0])
        {
            case "click":
                Click(w[1]);
                break;
            case "type":
                // "type" with no text clears the field.
                Control<InputField>(w[1]).text = w.Length > 2 ? w[2] : string.Empty;
                break;
            case "choose":
                Control<Dropdown>(w[1]).value = int.Parse(w[2]);
                break;
            case "press":
            case "move":
            case "release":
                // For example, "press 1.5 -2 1" gives p[3] = "1", which is mouse button 1.
                string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(p[1]), Number(p[2]), 0));
                if (w[0] != "move")
                    Input.SetMouseButton(p.Length > 3 ? int.Parse(p[3]) : 0, w[0] == "press");
                break;
            case "key":
                Input.HoldKey(w[1]);
                break;
            case "wait":
                Engine.Wait(Number(w[1]));
                break;
            case "show":
                Console.WriteLine(Show(w[1]));
                break;
            default:
                throw new ArgumentException("unknown command");
        }
    }

    // One frame; a scene that it loads gets its first frame too (Awake, Start) before more input.
    static void Step()
    {
        // If the frame loaded a scene, loads will have changed, and a second frame is run before
        // the next command is read.
        int before = loads;
        Engine.Frame();
        if (loads != before)
            Engine.Frame();
    }

    static float Number(string s)
    {
        // The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static T Control<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        // Finding no object and finding one without a T both end in the same ArgumentException.
        T control = go ? go.GetComponent<T>() : null;
        if (control == null)
            throw new ArgumentException("no active " + typeof(T).Name + " named " + name);
        return control;
    }

    // A click reaches a button or toggle only while it is interactable.
    static void Click(string name)
    {
        Selectable control = Control<Selectable>(name);
        // A disabled control prints a notice instead of throwing, so Execute still steps a frame.
        if (!control.IsInteractable())
        {
            Console.WriteLine("click " + name + ": not interactable");
            return;
        }
        if (control is Button button)
            button.onClick.Invoke();
        else if (control is Toggle toggle)
            toggle.isOn = !toggle.isOn;
    }

    public static string Show(string name)
    {
        // The result is one line, and each part is added only when its component is present.
        GameObject go = Engine.Find(name);
        if (go == null)
            return name + ": none";
        string s = name + ": active " + go.activeInHierarchy + ", position " + go.transform.position;
        if (go.transform.localEulerAngles.z != 0)
            s += ", rotation " + go.transform.localEulerAngles.z;
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null)
            s += ", sprite " + (sr.sprite ? sr.sprite.name : "none") + ", color alpha " + sr.color.a.ToString("0.##", CultureInfo.InvariantCulture);
        Text text = go.GetComponent<Text>();
        if (text != null)
            s += ", text \"" + text.text + "\", color alpha " + text.color.a.ToString("0.##", CultureInfo.InvariantCulture);
        InputField field = go.GetComponent<InputField>();
        if (field != null)
            s += ", text \"" + field.text + "\"";
        Dropdown dropdown = go.GetComponent<Dropdown>();
        if (dropdown != null)
            s += ", value " + dropdown.value;
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
            s += ", isOn " + toggle.isOn;
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        if (group != null)
            s += ", alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture);
        Selectable control = go.GetComponent<Selectable>();
        // A Selectable's own state is reported first; otherwise the CanvasGroup's interactable
        // flag is used.
        if (control != null)
            s += ", interactable " + control.IsInteractable();
        else if (group != null)
            s += ", interactable " + group.interactable;
        return s;
    }
}
