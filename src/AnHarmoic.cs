using UnityEngine;
using UnityEngine.UI;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Reflection.Emit;

/// <summary>
/// Verlet integration of y'' = -Bb*y^3. The oscillation period is then estimated from the spacing
/// of samples that lie near the maximum.
/// </summary>
public class AnHarmoic : MonoBehaviour
{
    /*This script is used to estimate the y-intercept, amplitude and w frequency of an anharmonic oscillator based upon
    estimations of peak and y-int position, AnHarOsc calculates position and acceleration with the verlet method*/
    public float[] rplotv = new float[1000];
    public float[] Accv = new float[1000];
    private void Awake()
    {
        //this is used to make the graphs for homework 3
        VerletMethod();
    }
    public void VerletMethod()
    {
        float ydot = 0; float y0 = 0.5f; float Bb = 0.2f; float tau = 1;
        Accv[0] = 0;//considered 0 for ease of calculation, it was stated yp at t=0 is constant  
        // Index 1 holds the start value and index 0 is extrapolated one step back. With y0 = 0.5,
        // Bb = 0.2, ydot = 0: Accv[1] = -0.025, so rplotv[0] = 0.5 + 0.5*(-0.025) = 0.4875.
        rplotv[1] = y0;
        //based on the inputted initial conditions then rplot
        Accv[1] = -Bb * Mathf.Pow(rplotv[1],3);
        //positions rplot from the initial conditions and the acceleration
        rplotv[0] = rplotv[1] - tau * ydot + Mathf.Pow(tau, 2) / 2 * Accv[1];
        // Only indices 0..299 are filled; the remaining slots of the 1000-element arrays stay 0.
        for (int m = 2; m < 300; m++)
        {//as the algorithm is used consequently then positions are updated and occur one earlier then accel
            rplotv[m] = 2 * rplotv[m - 1] - rplotv[m - 2] + Mathf.Pow(tau, 2) * Accv[m - 1];
            //acceleration here uses the function -B*y^3
            Accv[m] = -Bb * Mathf.Pow(rplotv[m], 3);
        }
        var max = Mathf.Max(rplotv);
        float w = 0;
        float ym = 0;
        int count = 0; float tolerance = 0.005f;
        for (int m = 0; m < rplotv.Length; m++)
        {   //peak position
            // The first sample within 0.005 of the maximum sets ym. The next qualifying sample
            // makes w the time gap between the two.
            if (rplotv[m] >= max - tolerance && count == 0)
            {
                ym = tau * m ;
                print(ym);
                count++;
            }
            else if(rplotv[m] >= max - tolerance && count != 0)
            {
                print(tau * m);
                w = tau* m - ym;
                break;
            }
        }
        print(max);
        print(w);
    }
}
