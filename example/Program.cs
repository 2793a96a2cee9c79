// The engine's part for the scripts in src/: builds the scene that they look up by name, starts them,
// runs one frame per line of standard input and prints the screen as text at the end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    static readonly List<GameObject> roots = new List<GameObject>();

    public static void Main(string[] args)
    {
        Run(args, Console.In);
    }

    public static void Run(string[] scripts, TextReader input)
    {
        foreach (GameObject root in roots) UnityEngine.Object.Destroy(root);//the previous scene, if any
        roots.Clear();
        GameObject graph = new GameObject("Window Graph", typeof(RectTransform));
        graph.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 300);
        GameObject physics = new GameObject("Phyics");
        roots.Add(graph); roots.Add(physics);
        foreach (string name in new[] { "Mars", "Jupiter", "Sun", "GeneralControls" })
            new GameObject(name).transform.SetParent(physics.transform);
        List<MonoBehaviour> behaviours = new List<MonoBehaviour> { graph.AddComponent<Window_Graph2>() };
        foreach (string script in scripts)
            behaviours.Add((MonoBehaviour)physics.AddComponent(typeof(Window_Graph2).Assembly.GetType(script, true)));
        foreach (MonoBehaviour behaviour in behaviours)
            foreach (FieldInfo field in behaviour.GetType().GetFields(Members))
                if ((field.FieldType == typeof(Text) || field.FieldType == typeof(InputField)) && field.GetValue(behaviour) == null)
                {//the UI object that the scene links to the field in Unity
                    GameObject ui = new GameObject(field.Name);
                    ui.transform.SetParent(behaviour.transform);
                    field.SetValue(behaviour, ui.AddComponent(field.FieldType));
                }
        Call(behaviours, "Start");
        for (string line; (line = input.ReadLine()) != null;)
        {
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                Press(behaviours, word);
            Call(behaviours, "Update");
            Input.keysDown.Clear();
        }
        foreach (GameObject root in roots) Print(root.transform, "");
    }

    static void Press(List<MonoBehaviour> behaviours, string word)
    {//field=text typed into an InputField, a button's method clicked, else a key pressed down
        string[] typed = word.Split('=', 2);
        foreach (MonoBehaviour behaviour in behaviours)
        {
            if (typed.Length == 2 && behaviour.GetType().GetField(typed[0], Members)?.GetValue(behaviour) is InputField field)
            {
                field.text = typed[1];
                return;
            }
            MethodInfo click = behaviour.GetType().GetMethod(word, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (click != null)
            {
                click.Invoke(behaviour, null);
                return;
            }
        }
        Input.keysDown.Add(word.ToLowerInvariant());
    }

    static void Call(List<MonoBehaviour> behaviours, string method)
    {
        foreach (MonoBehaviour behaviour in behaviours)
            behaviour.GetType().GetMethod(method, Members, Type.EmptyTypes)?.Invoke(behaviour, null);
    }

    static void Print(Transform transform, string indent)
    {//name, active or not, position (a UI dot's anchoredPosition) and text
        GameObject gameObject = transform.gameObject;
        string position = transform is RectTransform rect ? $"({rect.anchoredPosition.x}, {rect.anchoredPosition.y})"
            : $"({transform.position.x}, {transform.position.y}, {transform.position.z})";
        string text = gameObject.GetComponent<Text>()?.text ?? gameObject.GetComponent<InputField>()?.text;
        Console.WriteLine($"{indent}{gameObject.name} {(gameObject.activeSelf ? "active" : "inactive")} {position} {text}".TrimEnd());
        foreach (Transform child in transform) Print(child, indent + "  ");
    }
}
