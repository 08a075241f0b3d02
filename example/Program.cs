/*
 * Builds the scene once, then turns each input line into a call on Engine. Keys and mouse movement
 * only set input state, and nothing moves until a wait runs frames. The show commands print every
 * active root's tree, or one object's public fields read by reflection.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Reads one command a line until input ends: press PATH, release PATH, look DX DY, wait SECONDS,
// show, show NAME.
Scene.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string arg = words.Length > 1 ? words[1].Trim() : "";
    try
    {
        switch (words[0])
        {
            case "press": Engine.Press(arg); break;
            case "release": Engine.Release(arg); break;
            // A single number gives an IndexOutOfRangeException, and a doubled space gives a
            // FormatException; the catch below reports both as a bad command and lets any other
            // exception through.
            case "look": float[] d = arg.Split(' ').Select(Number).ToArray(); Engine.Look(d[0], d[1]); break;
            // Seconds become whole 0.02 s frames, rounded, so wait 0.1 runs 5 frames and a
            // negative wait runs none.
            case "wait": Engine.Run(Number(arg)); break;
            // This case must stay above the plain show, which would otherwise take the empty
            // argument too.
            case "show" when arg == "": foreach (GameObject root in Engine.Roots) Tree(root.transform, ""); break;
            case "show": Show(arg); break;
            case "": break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("bad command: " + line);
    }
}

static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

static void Tree(Transform t, string indent)
{
    // An inactive object is skipped with its whole subtree, so the inactive Prefabs root and
    // everything under it never print.
    if (!t.gameObject.activeSelf)
        return;
    Console.WriteLine(indent + t.gameObject.name + " " + t.position);
    for (int i = 0; i < t.childCount; i++)
        Tree(t.GetChild(i), indent + "  ");
}

static void Show(string name)
{
    GameObject go = GameObject.Find(name);
    if (go == null)
    {
        Console.WriteLine("no active object named " + name);
        return;
    }
    Console.WriteLine(go.name + " position " + go.transform.position + " forward " + go.transform.forward);
    foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
    {
        Console.WriteLine("  " + c.GetType().Name);
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            Console.WriteLine("    " + f.Name + ": " + Text(f.GetValue(c)));
    }
}

// As the inspector shows a value: objects by name, None for none, lists item by item.
static string Text(object value) => value switch
{
    UnityEngine.Object o => o ? o.name : "None",
    null => "None",
    string s => s,
    IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Text)) + "]",
    _ => value.ToString(),
};
