using UnityEngine;
using UnityEngine.UI;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Reflection.Emit;

/// <summary>
/// Pendulum integrated by Euler and by Verlet, plus an RK4 harmonic oscillator.
/// </summary>
public class Math2_16 : MonoBehaviour
{
    public float[] theta = new float[300]; public float[] omega = new float[300];public float[] App = new float[300];
    public float[] thetav = new float[300]; public float[] Appv = new float[300];
    public float tau = 0.1f;
    public float GL;
    public float[] rplot = new float[300]; public float[] thetaplot = new float[300];
    public Vector2 y; public Vector2 y2; public Vector2 k1; public Vector2 k2; public Vector2 k3; public Vector2 k4;
    public float[] position = new float[2]; public float[] velocity = new float[2]; public float[] acceleration = new float[2];
    float t; float v; float a;//declared for subsequential methods
    float reltime; float k;//for the rk4method method
    private void Awake()
    {
        // 10 degrees = π/18 ≈ 0.17453292 rad.
        theta[0] = 0.17453292f;//10 degrees set in rad
        // App holds sin(theta); the omega update subtracts it, so the angular acceleration is
        // -sin(theta).
        App[0] = Mathf.Sin(theta[0]);//we know that this value is set to this for the initial value therefore set to it 
        omega[0] = 0;//constant at zero
        //when we choose a point on the start before 2nd loop
        EulerMethod();
        VerletMethod();
        rk4method();
    }
    public void EulerMethod()
    {
        for (int m = 1; m < 300; m++)//used a new set of functions to calculate public instances euler method here
        {
            // Both updates read step m-1, so theta uses the old omega rather than the new one.
            theta[m] = theta[m - 1] + tau * omega[m - 1];//derivative function of radians
            omega[m] = omega[m - 1] - tau * App[m - 1];//function of sin (x, linear approx)
            App[m] = Mathf.Sin(theta[m]);//use the experimental angle to push into Euler
                                                //method and next itteration
        }
    }
    public void VerletMethod()
    {
        //make function that reads the next state to an *APPROX - LINEAR equation
        Appv[0] = 0;//considered 0 for ease of calculation, it was stated yp at t=0 is constant  
        thetav[1] = 0.17453292f;
        //based on the inputted initial conditions then rplot
        Appv[1] = - Mathf.Sin(thetav[1]);
        //positions rplot, the initial conditions and the values of -sin(theta[m] i.e Appm
        thetav[0] = thetav[1] + Mathf.Pow(tau, 2) / 2 * Appv[1];
        // thetav[0] was extrapolated with zero initial velocity: 0.17453 - 0.005*0.17365 ≈
        // 0.17366.
        for (int m = 2; m < 300; m++)
        {//as the algorithm is used consequently then positions are updated and occur one earlier then accel
            thetav[m] = 2 * thetav[m - 1] - thetav[m - 2] + Mathf.Pow(tau, 2) * Appv[m - 1];
            //acceleration here uses sin(theta) method to assignment 3, used also in the previous graph
            Appv[m] = - Mathf.Sin(thetav[m]);
        }
    }
    /// <summary>
    /// The state is (position, velocity), starting at -5 at rest. rplot[0] is never written and
    /// stays 0.
    /// </summary>
    public void rk4method()
    {
        t = 0;
        y = new Vector2(-5, 0);
        y2 = new Vector2(0,0);
        /*with y= (y0, v0, k) and k function = (v0, a0, k) we now have k(y,t,k) = new equation so we can use it
         * to fill rk4 update algorithm
        */
        k = 0.2f;
        for(int m = 1; m < rplot.Length; m++)
        {
            rk4Eval();
            
            rplot[m] = y2.x;
            y = y2;//return the new function y2(y.k) where y = y.y,v0 = v.x.t = t + h
        }
    }
    public void rk4Eval()
    {//k1 reltime defn.
        reltime = t * tau;
        // rk4function is linear, so passing tau*y gives tau times the derivative at y.
        k1 = rk4function(tau * y);
        //k2 reltime defn.
        reltime = tau * (t + tau / 2);
        k2 = rk4function(tau * (y + k1 / 2));
        k3 = rk4function(tau * (y + k2 / 2));
        reltime = tau * (t + tau);
        k4 = rk4function(tau * (y + k3));
        // Standard RK4 weighting: (k1 + 2*k2 + 2*k3 + k4) / 6.
        y2 = y + ((k1 + k2*2 + 2*k3 + k4) / 6);// rk4 function that returns the new x and v
    }
    //at variance with the other instances - this function works with variances in y
    public Vector2 rk4function(Vector2 ydot)
    {
        v = ydot.y;//v0 = y.y and y = y.x
        // a = -0.04x for k = 0.2. The period is 2π/0.2 ≈ 31.4, so 300 steps of 0.1 cover just
        // under one cycle.
        a = -Mathf.Pow(k, 2) * ydot.x;//k = 0.2, m = 1.
        return new Vector2(v, a);//custom vector 2 follows the same format as x,y vector2, used to avoid confusion
        //when you do not need to use x,y,z cords in a Vector2(2,1) instance
    }

}
