// The host: does the Unity player's part for the example and the tests. It starts a scene, turns
// one command line into input (keys, clicks, typing, touches, messages, static calls and fields),
// runs frames and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host
{
    private static readonly Assembly game = typeof(MotoState).Assembly;

    /// <summary>The mail and gift-code stand-ins, on this machine.</summary>
    public static Services.StubServer server;

    /// <summary>
    /// Forgets the last run, starts the service stand-ins and points the game's two URL settings
    /// at them, registers the scenes, loads one and runs its first frame.
    /// </summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        server?.Dispose();
        server = Services.StubServer.Start();
        Array.Fill(com.evrotra.amazon.email.BaseEmailController.AMAZON_MAIL_SERVICE_URL, server.MailUrl);
        GiftCodeController.checkGiftCodeURL = server.GiftCodeUrl;
        Scenes.Register();
        Engine.Load(scene);
        Frame();
    }

    /// <summary>Runs a frame, and the first frame of a level that loaded at its end.</summary>
    private static void Frame()
    {
        Engine.Frame();
        while (Engine.justLoaded) Engine.Frame();
    }

    /// <summary>Runs one command and a frame (wait runs its seconds); gives the screen.</summary>
    public static string Do(string line)
    {
        List<string> words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
        if (words.Count == 0) return Screen();
        string note = null;
        string rest = words.Count > 2 ? string.Join(" ", words.Skip(2)) : null;
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture) - Engine.FrameTime);
                break;
            case "key":
                Engine.KeyUp(Enum.Parse<KeyCode>(words[1]));
                break;
            case "click":
                dfControl control = Find(words[1])?.GetComponent<dfControl>();
                if (control == null || !control.DoClick()) note = "(nothing to click at " + words[1] + ")";
                break;
            case "type":
                if (words[1].StartsWith("#")) Engine.Type(int.Parse(words[1].Substring(1)), rest ?? string.Empty);
                else if (Find(words[1])?.GetComponent<dfTextbox>() is dfTextbox box) box.Text = rest ?? string.Empty;
                else note = "(no text box " + words[1] + ")";
                break;
            case "press":
                Engine.Press(string.Join(" ", words.Skip(1)));
                break;
            case "touch":
                Engine.Touch(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "send":
                GameObject target = Find(words[1]);
                note = target == null ? "(no object " + words[1] + ")"
                    : Invoke(target.GetComponents<MonoBehaviour>(), words[2], words.Skip(3).ToArray());
                break;
            case "call":
                Type type = GameType(words[1].Substring(0, words[1].LastIndexOf('.')));
                note = Invoke(new object[] { type }, words[1].Substring(words[1].LastIndexOf('.') + 1), words.Skip(2).ToArray());
                break;
            case "set":
                note = Set(words[1], rest);
                break;
            case "load":
                Application.LoadLevel(words[1]);
                break;
            default:
                note = "(unknown command " + words[0] + ")";
                break;
        }
        Frame();
        return (note == null ? string.Empty : note + "\n") + Screen();
    }

    /// <summary>An active object by name, or by "Parent/Child" where names repeat.</summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        return Engine.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == parts[^1]
            && (parts.Length == 1 || o.transform.parent?.gameObject.name == parts[^2]));
    }

    /// <summary>Calls the method whose parameters the words convert to; on a Type, its static method.</summary>
    private static string Invoke(IEnumerable<object> targets, string name, string[] words)
    {
        foreach (object target in targets)
        {
            Type type = target as Type ?? target.GetType();
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target is Type ? BindingFlags.Static : BindingFlags.Instance);
            IEnumerable<MethodInfo> overloads = type.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length == words.Length)
                .OrderBy(m => m.GetParameters().Count(p => p.ParameterType == typeof(string)));
            foreach (MethodInfo m in overloads)
            {
                object[] args;
                try { args = m.GetParameters().Select((p, i) => Convert(words[i], p.ParameterType)).ToArray(); }
                catch (Exception) { continue; }
                try
                {
                    object result = m.Invoke(target is Type ? null : target, args);
                    if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
                    return m.ReturnType == typeof(void) || result is System.Collections.IEnumerator ? null : "= " + result;
                }
                catch (TargetInvocationException e)
                {
                    return "Exception: " + e.InnerException.Message;
                }
            }
        }
        return "(no method " + name + " taking " + words.Length + " argument(s))";
    }

    /// <summary>
    /// Sets TYPE.FIELD or TYPE.FIELD[i], a static field of the game, or OBJECT.FIELD, a field of a
    /// script on that object (what the inspector shows).
    /// </summary>
    private static string Set(string path, string value)
    {
        Match m = Regex.Match(path, @"^(.+)\.(\w+)(?:\[(\d+)\])?$");
        const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic;
        object owner = null;
        FieldInfo field = m.Success ? GameType(m.Groups[1].Value)?.GetField(m.Groups[2].Value, any | BindingFlags.Static) : null;
        if (field == null && m.Success && Find(m.Groups[1].Value) is GameObject go)
        {
            owner = go.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetField(m.Groups[2].Value, any | BindingFlags.Instance) != null);
            field = owner?.GetType().GetField(m.Groups[2].Value, any | BindingFlags.Instance);
        }
        if (field == null) return "(no field " + path + ")";
        if (m.Groups[3].Success)
        {
            Array array = (Array)field.GetValue(owner);
            array.SetValue(Convert(value, array.GetType().GetElementType()), int.Parse(m.Groups[3].Value));
        }
        else
        {
            field.SetValue(owner, Convert(value, field.FieldType));
        }
        return null;
    }

    /// <summary>A type of the game by its name, with or without its namespace.</summary>
    private static Type GameType(string name) => game.GetType(name) ?? game.GetTypes().FirstOrDefault(t => t.Name == name);

    private static object Convert(string word, Type type) => type.IsEnum ? Enum.Parse(type, word)
        : System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// The scene, each active object that shows something (a DF control, a GUITexture, a body or
    /// collider), then what OnGUI drew.
    /// </summary>
    public static string Screen()
    {
        StringBuilder s = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string shown = Shown(o);
            if (shown == null) continue;
            string parent = o.transform.parent == null ? string.Empty : o.transform.parent.gameObject.name + "/";
            s.Append(parent + o.name + shown + "\n");
        }
        foreach (string line in Engine.gui) s.Append("  gui: " + line + "\n");
        return s.ToString();
    }

    private static string Shown(GameObject o)
    {
        string shown = null;
        if (o.GetComponent<dfControl>() is dfControl c)
        {
            string text = (c as dfLabel)?.Text ?? (c as dfButton)?.Text ?? (c as dfTextbox)?.Text;
            shown = (string.IsNullOrEmpty(text) ? string.Empty : " \"" + text.Replace("\n", "\\n") + "\"")
                + (c.IsVisible ? string.Empty : " hidden") + (c.IsEnabled ? string.Empty : " disabled")
                + (c is dfSprite sp && sp.SpriteName != string.Empty ? " sprite=" + sp.SpriteName : string.Empty)
                + (c is dfSprite f && f.FillAmount != 1f ? " fill=" + f.FillAmount.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty)
                + (c.ZOrder != 0 ? " z=" + c.ZOrder : string.Empty)
                + (c is dfTabstrip t ? " tab=" + t.SelectedIndex : c is dfTabContainer tc ? " tab=" + tc.SelectedIndex : string.Empty);
        }
        if (o.GetComponent<GUITexture>() is GUITexture g) shown += " texture=" + g.texture?.name;
        if (o.GetComponent<Rigidbody>() != null || o.GetComponent<Collider>() != null) shown += " at " + o.transform.position;
        return shown;
    }
}
