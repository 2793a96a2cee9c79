using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

/// <summary>
/// Plots six points and overlays the linear fit from Fitting_tools on the same graph.
/// </summary>
public class LinkedSpring : MonoBehaviour
{
    /*this script plots position data against x and fits y = a + bx to it with the linear fit
    of Fitting_tools

    harmonic oscillator functions for two linked masses (w/o gravity effects) are defined in Springs
     */
    List<float> position_data = new List<float>() { 0f, 2f, 4f, 6f, 8f, 10f };
    List<float> xdata = new List<float>() { 0f, 1f, 2f, 3f, 4f, 5f };
    /// <summary>
    /// A single sigma entry makes linearFit weight every point 1.
    /// </summary>
    List<float> sigma = new List<float>() { 1f };
    float tau;
    string GraphName;
    private void Start()
    {//graphs always used b4 print statements because a project without graphs is less impressive

        Window_Graph2 wgScript = GameObject.Find("Window Graph").GetComponent<Window_Graph2>();
        Springs();
        GraphName = "New Graph";
        // tau is never assigned here, so 0 is passed.
        wgScript.squareGraph(xdata.ToArray(), position_data.ToArray(), tau, GraphName, Color.red);
        this.GetComponent<Fitting_tools>().linearFit(xdata, position_data, sigma);
    }
    private void Springs()
    {
        float L1 = 0;//equilibriums spring length for spring k1.k2 and k3
        float k1 = 0; float k2 = 0; float k3 = 0;
        List<float> v = new List<float> { 0f, 0f };//velocity values for vector space, x=0,y=0
        List<float> a = new List<float> { 0f, 0f };//accel. values for vector space, x=0,y=0
        float L2 = 0;
        float L3 = 0;
        float Lw = 0;
        float innerForce(float x1, float x2)
        {//harmonic 2nd order for inner mass (m1)
            // The wall spring is stretched by x1 - L1 and the middle spring by x2 - x1 - L2. With
            // k1 = k2 = 1, L1 = L2 = 1, x1 = 1, x2 = 2.5 this gives 0.5.
            return -k1 * (x1 - L1) + k2 * (x2 - x1 - L2);
        }
        float outerForce(float x1, float x2)
        {//harmonic 2nd order for outer mass (m2)
            // The third spring spans from x2 to the wall at Lw, so its stretch is Lw - x2 - L3.
            return -k2 * (x2 - x1 - L2) + k3 * (Lw - x2 - L3);
        }
    }
}
