using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

/// <summary>
/// RK4 integration of one body around a fixed centre at the origin. The state is laid out as [x, y,
/// vx, vy].
/// </summary>
public class FinalRK4a : MonoBehaviour
{
    float GM;//units of AU,Solar mass and day
    float tau;
    float time;
    float m;
    float adaptErr;
    float[] state;
    float[] state2;
    int stepamount;
    float initV; float initR;
    Vector2 y; Vector2 v; Vector2 accel;
    private void Awake()
    {
        orbitrk4();
    }
    public void orbitrk4()//same approach to inputs and initial conditions as p1
    {
        //method that "evaluates and defines k1,k2,k3 and k4 functions
        GM = 4 * Mathf.Pow(Mathf.PI, 2);
        tau = 0.02f; stepamount = 200;
        // v^2 = (2π)^2 = GM/r at r = 1, so the orbit is circular with period 2π*1/(2π) = 1. That
        // makes 199 steps of 0.02 cover about four orbits.
        initV = 2 * Mathf.PI; initR = 1f;
        state = new float[]{initR, 0, 0, initV};
        state2 = new float[4];
        time = 0;
        // rplot stores x and y interleaved, two entries per step.
        rplot.Add(state[0]);
        rplot.Add(state[1]);
        // pertforce is called for its side effect on y and ymag. pert is zero for the whole loop.
        pert = pertforce(state);
        pert = new Vector2(0, 0);
        for (int m = 1; m < stepamount; m++)//testing for tau = 0.02 and enough steps to do 1 complete orbit then made
        {//it equal to 200
            //now we evaluate and get the next values, this is updated and then looped again
            state2 = Rk4eval(state);
            print(state[0]);
            rplot.Add(state2[0]);
            rplot.Add(state2[1]);
            // Rk4eval writes its result into the array it was given, so state and state2 refer to
            // the same array from here on.
            state = state2;//updated values to be used
        }
    }
    /// <summary>
    /// Overwrites xy in place and returns it; start keeps the entry values. Loops run to
    /// state.Length, so xy must have at least that many entries.
    /// </summary>
    public float[] Rk4eval(float[] xy)
    {
        print(xy[0]);
        float[] start = new float[xy.Length];
        xy.CopyTo(start, 0);
        k1 = rk4Eval2nd(xy);//function here is needed to evaluate k1 depending on given time and data
        for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
        {//as I could only apply this for the state2 instance I made this method with no purpose but to return
         //k1,k2,k3,k4 with values
            k1[m] = k1[m] * tau;
        }
        for (int m = 0; m < state.Length; m++)//then new x,y,vx,vy are defined to be used to evaluate k2
        {
            xy[m] = start[m] + k1[m] / 2;
        }
        k2 = rk4Eval2nd(xy);//function here is needed to evaluate k2
        for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
        {
            k2[m] = k2[m] * tau;
        }
        for (int m = 0; m < state.Length; m++)//then new x,y,vx,vy are defined to be used to evaluate k3
        {
            xy[m] = start[m] + k2[m] / 2;
        }
        k3 = rk4Eval2nd(xy);//function here is needed to evaluate k3
        for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
        {
            k3[m] = k3[m] * tau;
        }
        for (int m = 0; m < state.Length; m++)//then new x,y,vx,vy are defined to be used to evaluate k4
        {
            xy[m] = start[m] + k3[m];
        }
        k4 = rk4Eval2nd(xy);//function here is needed to evaluate k4
        for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
        {
            k4[m] = k4[m] * tau;
        }
        for (int m = 0; m < state.Length; m++)//new x,y,vx,vy determined by the main rk4 method
        {//using the k's just determined and the old x,y,vx,vy
            // Standard RK4 weighting: (k1 + 2*k2 + 2*k3 + k4) / 6.
            xy[m] = start[m] + (k1[m] + k4[m] + 2 * (k2[m] + k3[m])) / 6;
        }
        return xy;
    }
    public float[] k1; public float[] k2; public float[] k3; public float[] k4; Vector2 pert;
    public float ymag;
    public List<float> rplot;
    public List<float> thetaplot;
    public Vector2 pertforce(float[] state)
    {
        y = new Vector2(state[0],state[1]);
        ymag = y.magnitude;
        // Outward, at 1% of the central pull. At (1, 0) this gives 4π^2 * 0.01 ≈ 0.395.
        return ((GM * y) / Mathf.Pow(ymag, 3))* 0.01f;
    }
    /// <summary>
    /// Maps [x, y, vx, vy] to [vx, vy, ax, ay]. A position at the origin has zero magnitude and
    /// divides by zero.
    /// </summary>
    public float[] rk4Eval2nd(float[] states)
    {
        y = new Vector2(states[0], states[1]);
        v = new Vector2(states[2], states[3]);
        ymag = y.magnitude;
        accel = -(GM * y) / Mathf.Pow(ymag, 3) + pert;//vector2 variables that are later put into the
        //k1,k2,k3,v4 matrix to be returned
        return new float[] { v.x, v.y, accel.x, accel.y };
    }
}
