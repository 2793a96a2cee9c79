/*
 * Checks JupOld and MovmentofSystem through Scene.Run, which rebuilds the whole scene on each
 * call, so every run starts from the default computation. Each input line is one frame: its words
 * are typed into fields, clicked as public methods or pressed as keys, then Update runs. Positions
 * are compared with orbit points times 40, so Mars at 1.5 starts at 60 and Jupiter at 5.2 at 208.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

//the Mars-Jupiter orbit view: JupOld computes on "Phyics", MovmentofSystem moves "Mars" and "Jupiter"
public class OrbitViewTests
{
    /// <summary>
    /// Frame one types the three fields; frame two clicks setTau, setSteps, setScale and runsim in
    /// that order. The closing newline lets callers append more lines.
    /// </summary>
    const string NewRun = "tauEdit=0.05 stepEdit=20 scaleEdit=1\nsetTau setSteps setScale runsim\n";

    static JupOld Jup() => Scene.Script<JupOld>();
    static Vector3 Position(string name) => GameObject.Find(name).transform.position;
    /// <summary>
    /// Counts the direct children of Sun, which the playback tests expect to reach 3 and to fall
    /// back to 0 on reset.
    /// </summary>
    static int Cubes() => GameObject.Find("Sun").transform.Cast<Transform>().Count();

    [Fact]
    public void JupOldComputesOnAwakeAndHidesGraph()
    {
        // Empty input reads no line, so only Start runs and no Update or key is seen.
        Scene.Run("", "JupOld");
        Assert.Equal(10, Jup().callMars().Length);
        Assert.Equal(new Vector2(1.5f, 0), Jup().callMars()[0]);
        Assert.Equal(new Vector2(5.2f, 0), Jup().callJup()[0]);
        Assert.InRange(Jup().callMars()[9].magnitude, 1.4f, 1.5f);//Mars falls in from 1.5 AU, Jupiter stays near circular
        Assert.Equal(5.2f, Jup().callJup()[9].magnitude, 2);
        for (int m = 1; m < 10; m++)
            Assert.Equal(Jup().Eplotmars[0], Jup().EnergyMars(m), 1e-8);//energy kept by RK4
        for (int m = 0; m < 10; m++)
        {//E = m v^2/2 - GM m/r - GmJ m/|RMJ|, with Jupiter where it was when Mars moved
            Vector2 mars = Jup().callMars()[m], jup = Jup().callJup()[Math.Max(m - 1, 0)];
            Assert.Equal(Jup().KineticEnergyMars(m) - 3.2e-7 * 4 * Math.PI * Math.PI * (1 / mars.magnitude + 9.8e-4 / (jup - mars).magnitude), Jup().EnergyMars(m), 1e-11);
        }
        Assert.True(Jup().Eplotmars[0] < 0 && Jup().Eplotjup[0] < 0);
        Assert.False(GameObject.Find("Window Graph").activeSelf);
    }

    [Fact]
    public void JupOldKeysPlotEnergiesAndShowGraph()
    {
        // Keys are lowercased and cleared after each frame, so each line is one press. One
        // RightShift shows the graph and a second hides it again.
        Scene.Run("a\nRightShift", "JupOld");
        Assert.Equal("Mars Energy", Scene.Text("graphTitle"));
        Assert.Equal(10, Scene.Dots().Count);
        Assert.True(GameObject.Find("Window Graph").activeSelf);

        Scene.Run("space\nRightShift\nRightShift", "JupOld");
        Assert.Equal("Jupiter Energy", Scene.Text("graphTitle"));
        Assert.Equal(10, Scene.Dots().Count);
        Assert.False(GameObject.Find("Window Graph").activeSelf);
    }

    [Fact]
    public void RunsimComputesAgainWithTheFieldsAndStartSimShowsIt()
    {
        // StartSim is clicked in its own frame, and the two empty lines are plain Update frames
        // after it.
        Scene.Run(NewRun + "StartSim\n\n\n", "JupOld", "MovmentofSystem");
        Assert.Equal(20, Jup().callMars().Length);
        Assert.Equal(0.05f, Jup().TimeOrbit());
        Assert.Equal(0.05 * 5.082, Jup().callMars()[1].y, 1e-2);
        Assert.Equal(Jup().callMars()[1] * 40, Position("Mars"));
        Assert.Equal("0.05  Yrs", Scene.Text("TimeElapsed"));
    }

    [Fact]
    public void RunsimWaitsForAllThreeFields()
    {
        Scene.Run("tauEdit=0.05 stepEdit=20\nsetTau setSteps runsim", "JupOld");
        Assert.Equal(10, Jup().callMars().Length);
        Scene.Run("tauEdit=0.05 stepEdit=20 scaleEdit=x\nsetTau setSteps setScale runsim", "JupOld");
        Assert.Equal(20, Jup().callMars().Length);//a scale that is no number keeps the last one
        Assert.Equal(0.05f, Jup().TimeOrbit());
    }

    [Fact]
    public void MovmentofSystemPlaysAndHidesControls()
    {
        Scene.Run("", "JupOld", "MovmentofSystem");
        Assert.Equal(new Vector3(60, 0, 0), Position("Mars"));

        // Return starts playback and two empty frames follow, which puts Mars at index 2, shown as
        // 0.2 Yrs with the default tau of 0.1. The last frame presses Tab.
        Scene.Run("Return\n\n\nTab", "JupOld", "MovmentofSystem");
        Assert.Equal(Jup().callMars()[2] * 40, Position("Mars"));
        Assert.Equal(Jup().callJup()[2] * 40, Position("Jupiter"));
        Assert.Equal(3, Cubes());
        Assert.Equal("0.2  Yrs", Scene.Text("TimeElapsed"));
        Assert.Equal(Jup().EnergyMars(2).ToString(), Scene.Text("Energylevel"));
        Assert.Equal(Jup().KineticEnergyMars(2).ToString(), Scene.Text("KinEnergyMars"));
        Assert.False(GameObject.Find("GeneralControls").activeSelf);
    }

    [Fact]
    public void MovmentofSystemStepsWithTheArrows()
    {
        Scene.Run("RightArrow", "JupOld", "MovmentofSystem");
        Assert.Equal(Jup().callMars()[1] * 40, Position("Mars"));
        Assert.Equal(Jup().callJup()[1] * 40, Position("Jupiter"));

        Scene.Run("RightArrow\nRightArrow\nLeftArrow", "JupOld", "MovmentofSystem");
        Assert.Equal(Jup().callMars()[2] * 40, Position("Mars"));
        Assert.Equal(Jup().callJup()[2] * 40, Position("Jupiter"));
        Assert.Equal(3, Cubes());

        Scene.Run("RightArrow\nStartSim\n\n", "JupOld", "MovmentofSystem");
        Assert.Equal(Jup().callMars()[0] * 40, Position("Mars"));//started again, both from the start
        Assert.Equal(Jup().callJup()[0] * 40, Position("Jupiter"));
    }

    [Fact]
    public void OrbitTimesWaitForARevolution()
    {
        Scene.Run("tauEdit=0.01 stepEdit=20 scaleEdit=1\nsetTau setSteps setScale runsim", "JupOld");
        Assert.Equal(0, Jup().MarsOrbitTime);//x barely moves in the first steps, y does
        Assert.Equal(0, Jup().JupOrbitTime);
    }

    [Fact]
    public void MovmentofSystemResetsOnKeypad0AndAtTheEnd()
    {
        // Two inputs are tried: Keypad0 after three frames, or twelve empty frames after Return,
        // which outlast the default 10 points. Both must end at the start with no Sun children.
        foreach (string input in new[] { "Return\n\n\nKeypad0", "Return" + new string('\n', 12) })
        {
            Scene.Run(input, "JupOld", "MovmentofSystem");
            Assert.Equal(new Vector3(60, 0, 0), Position("Mars"));
            Assert.Equal(new Vector3(208, 0, 0), Position("Jupiter"));
            Assert.Equal(0, Cubes());
        }
    }

    [Fact]
    public void KinEnergyMarsShowsTheNewRun()
    {
        Scene.Run("", "JupOld");
        float before = Jup().KineticEnergyMars(1);//at 0.1 Yrs in the run of tau 0.1
        // With tau 0.05, StartSim plus three empty frames reaches 0.1 Yrs, the same time as index
        // 1 of the default run. So the two kinetic energies must agree to within 1e-4 of their
        // size.
        Scene.Run(NewRun + "StartSim\n\n\n\n", "JupOld", "MovmentofSystem");
        Assert.Equal("0.1  Yrs", Scene.Text("TimeElapsed"));
        Assert.Equal(before, float.Parse(Scene.Text("KinEnergyMars")), before * 1e-4);
    }
}
