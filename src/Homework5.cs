using System.Collections.Generic;
using System.Dynamic;
using System.Reflection.Emit;
using System.Runtime.InteropServices.ComTypes;
using UnityEngine;

/// <summary>
/// Plots five data points, then fits them with quadFit.
/// </summary>
public class Homework5 : MonoBehaviour
{
    List<float> position_data = new List<float>() { 0f, 2f, 4f, 6f, 8f, 10f };
    List<float> xdata = new List<float>() { 0f, 1f, 2f, 3f, 4f, 5f };
    List<float> sigma = new List<float>() { 1f };
    float tau;
    string GraphName;
    private void Start()
    {//graphs always used b4 print statements because a project without graphs is less impressive
        Window_Graph2 wgScript = GameObject.Find("Window Graph").GetComponent<Window_Graph2>();
        GraphName = "Quadratic Fitting";
        Fitting_tools ftScript = this.GetComponent<Fitting_tools>();
        // These locals hide the same-named fields. Five points match the fixed five-point
        // chi-square loop in quadFit.
        List<double> xdata = new List<double>() { 1f, 2f, 3f, 4f, 5f };
        List<double> position_data = new List<double>() { 2740, 2510, 2410, 2350, 2240 };
        List<double> sigma = new List<double>() { 1f, 1f, 1f, 1f, 1f };
        // Two coefficients give a straight line a0 + a1*x.
        int M = 2;
        List<float> xdata2 = new List<float>() { 1, 2, 3, 4, 5};
        List<float> yydata = new List<float>() { 2740, 2510, 2410, 2350, 2240 };
        // tau is never assigned here, so 0 is passed.
        wgScript.squareGraph(xdata2.ToArray(), yydata.ToArray(), tau, GraphName, Color.red);
        //line for testing chi. (other function called is dependent on original fitsquare
        ftScript.quadFit(xdata, position_data, sigma, M);//function with x,y,sigma and M (number of fitting parameters)
    }
}
