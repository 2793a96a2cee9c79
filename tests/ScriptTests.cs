/*
 * Runs each of the other scripts alone or with Fitting_tools, then checks the arrays they fill,
 * the dots they draw in the graph window and the text they print. Every Run starts a fresh scene,
 * and positions and dot counts are read through Scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptTests
{
    /// <summary>
    /// rplot holds x and y in turn, so point i sits at entries 2i and 2i + 1, and 400 entries make
    /// 200 points.
    /// </summary>
    static float Radius(List<float> rplot, int i) => MathF.Sqrt(rplot[2 * i] * rplot[2 * i] + rplot[2 * i + 1] * rplot[2 * i + 1]);

    [Fact]
    public void AnHarmoicPrintsPeaksMaximumAndPeriod()
    {
        // The script's own lines come first, before Program's dump of the scene tree.
        string[] lines = Scene.Run("", "AnHarmoic").Split('\n');
        Assert.Equal(new[] { "1", "34", "0.5", "33" }, lines.Take(4));
    }

    [Fact]
    public void Math2_16FillsPendulumAndOscillatorArrays()
    {
        Scene.Run("", "Math2_16");
        Math2_16 script = Scene.Script<Math2_16>();
        for (int m = 1; m < 300; m++)
            Assert.Equal(-5 * Math.Cos(0.2 * 0.1 * m), script.rplot[m], 1e-3);
        // 0.17453292 is 10 · π / 180.
        Assert.Equal(0.17453292f, script.thetav.Max(), 3);//Verlet keeps the 10 degrees
        Assert.True(script.theta.Max() > 0.2f);//Euler's amplitude grows
    }

    [Fact]
    public void FinalRK4aOrbitsAtOneAU()
    {
        Scene.Run("", "FinalRK4a");
        List<float> rplot = Scene.Script<FinalRK4a>().rplot;
        Assert.Equal(400, rplot.Count);
        for (int i = 0; i < 200; i++)
            Assert.Equal(1, Radius(rplot, i), 3);
        Assert.Equal(1, rplot[100], 3);//back at (1, 0) after a year of 50 steps
        Assert.Equal(0, rplot[101], 2);
    }

    [Fact]
    public void OrbitalProblemRk4aAndOrbitrk4GiveTheSameOrbit()
    {
        Scene.Run("orbitrk4", "OrbitalProblem");
        List<float> rplot = Scene.Script<OrbitalProblem>().rplot;
        Assert.Equal(800, rplot.Count);
        // The word orbitrk4 calls that public method in one frame; the test expects it to append
        // 400 more entries equal to the first.
        Assert.Equal(rplot.Take(400), rplot.Skip(400));
        Assert.Equal(1, Radius(rplot, 199), 3);
    }

    [Fact]
    public void OrbitCometFillsAverageVelocityPerOrbit()
    {
        Scene.Run("", "OrbitComet");
        float[] average = Scene.Script<OrbitComet>().average_velovity;
        Assert.All(average.Take(21), a => Assert.True(a > 0));
        Assert.True(average[20] > 5 * average[0]);//pushed along its velocity, the orbit keeps growing
        Assert.All(average.Skip(21), a => Assert.Equal(0, a));
    }

    [Fact]
    public void LinkedSpringDrawsDataAndLinearFit()
    {
        Scene.Run("", "Fitting_tools", "LinkedSpring");
        List<Image> dots = Scene.Dots();
        Assert.Equal("New Graph", Scene.Text("graphTitle"));
        // Six red data dots plus six black fit dots.
        Assert.Equal(12, dots.Count);
        // squareGraph maps each maximum to the far edge: (xMax − xMin) / (xMax − xMin) · 400 =
        // 400, and likewise 300 for y. So the sixth point is the largest in both.
        Assert.Equal(new Vector2(400, 300), Scene.At(dots[5]));//the data span the graph's area
        for (int i = 0; i < 6; i++)
        {//y = 2x: a = 0 and b = 2, the fit lies on the data
            Assert.Equal(Color.red, dots[i].color);
            Assert.Equal(Color.black, dots[i + 6].color);
            Assert.Equal(Scene.At(dots[i]).y, Scene.At(dots[i + 6]).y, 3);
        }
    }

    [Fact]
    public void LinearFitWithSigmaOfAnotherLengthPrintsItsErrorAndDrawsNoFit()
    {
        Scene.Run("", "Fitting_tools", "LinkedSpring");
        // A new writer after Scene.Run leaves out the scene dump, so only linearFit's message is
        // captured.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        List<float> x = new List<float>() { 0f, 1f, 2f };
        Scene.Script<Fitting_tools>().linearFit(x, x, new List<float>() { 1f, 1f });
        Assert.Equal("error sigma is not same length as x and y\n", output.ToString());
        // The dot count stays at the 12 that LinkedSpring drew.
        Assert.Equal(12, Scene.Dots().Count);
    }

    [Fact]
    public void Homework5DrawsQuadFitAndPrintsChiSquare()
    {
        string output = Scene.Run("", "Fitting_tools", "Homework5");
        //least squares line through (1..5, 2740 2510 2410 2350 2240): y = 2798 - 116 x
        double chisquare = 58.0 * 58 / 2740 + 56.0 * 56 / 2510 + 40.0 * 40 / 2410 + 16.0 * 16 / 2350 + 22.0 * 22 / 2240;
        Assert.Equal(chisquare, double.Parse(output.Split('\n')[0]), 3);
        List<Image> dots = Scene.Dots();
        Assert.Equal(5 + 101, dots.Count);
        Assert.Equal("Quadratic Fitting", Scene.Text("graphTitle"));
        // yMin is 2240 and the data span 2740 − 2240 = 500, so a value v sits at (v − 2240) / 500
        // · 300.
        Assert.Equal((2682 - 2240) / 500f * 300, Scene.At(dots[5]).y, 2);//fit at x = 1 in the data's scale
    }

    [Fact]
    public void OrbitJupiterPlotsEnergiesAndTogglesGraphWindow()
    {
        // Two frames, space then Escape, are expected to leave the graph hidden. Escape again
        // followed by a should show Mars Energy.
        Scene.Run("space\nEscape", "OrbitJupiter");
        OrbitJupiter script = Scene.Script<OrbitJupiter>();
        Assert.Equal(new Vector2(1.5f, 0), script.callMars()[0]);
        // Index 4 lies four steps of 0.01 past the start at (1.5, 0).
        Assert.Equal(4 * 0.01 * 5.082, script.callMars()[4].y, 1e-3);//5 steps of 0.01 under GM = 0.01
        Assert.Equal(4 * 0.01 * 2.75, script.callJup()[4].y, 1e-3);
        Assert.Equal(0, script.MarsOrbitTime);//no revolution in 5 steps
        Assert.Equal(0, script.JupOrbitTime);
        Assert.Equal("Jupiter Energy", Scene.Text("graphTitle"));
        Assert.Equal(300, Scene.Dots().Count);
        Assert.False(GameObject.Find("Window Graph").activeSelf);

        Scene.Run("space\nEscape\nEscape\na", "OrbitJupiter");
        Assert.Equal("Mars Energy", Scene.Text("graphTitle"));
        Assert.Equal(300, Scene.Dots().Count);//the previous plot is removed
        Assert.True(GameObject.Find("Window Graph").activeSelf);
    }
}
