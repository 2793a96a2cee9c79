/*
 * Drives Program.Run for the tests: Run captures everything written to Console, and the lookups
 * find objects by the names Program gives them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//runs the example's scene as `dotnet run --project example -- SCRIPT...` does, with the lines as its input
static class Scene
{
    public static string Run(string input, params string[] scripts)
    {
        StringWriter output = new StringWriter();
        // Console output and Program's scene list are shared by the whole process, so test
        // parallelization is turned off.
        Console.SetOut(output);
        Program.Run(scripts, new StringReader(input));
        return output.ToString();
    }

    public static T Script<T>() => GameObject.Find("Phyics").GetComponent<T>();

    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static List<Image> Dots()
    {
        List<Image> dots = new List<Image>();
        // Only Image children count, which leaves out the graphTitle Text object under the same
        // window.
        foreach (Transform child in GameObject.Find("Window Graph").transform)
            if (child.GetComponent<Image>() != null) dots.Add(child.GetComponent<Image>());
        return dots;
    }

    public static Vector2 At(Image dot) => dot.GetComponent<RectTransform>().anchoredPosition;
}
