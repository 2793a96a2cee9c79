using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Integrates Mars and Jupiter around the Sun with RK4, each pulled by the other through RMJ, and
/// stores positions and energies per step.
/// </summary>
public class OrbitJupiter : MonoBehaviour
{
    private float GM;
    public float tau;
    private float m;
    private float[] state;
   public Vector2[] rplotmars = new Vector2[300];
   public Vector2[] rplotjup = new Vector2[300];
    public float[] Eplotjup = new float[300];
    public float[] Eplotmars = new float[300];
    private float[] xvalues = new float[2000];
    private float[] state2;
    private float[] state3;
    private float[] state4;
    private int stepamount;
    private float initV;
    private float initR;
    public List<float> thetaplot;
    private Vector2 y,v,accel;
    private float scaleF = 1f;
    private GameObject PlotScript;
    private bool onoff;
    private float GmM, GmJ;
    private Vector2 RMJ;
    public float ymag, MarsOrbitTime, JupOrbitTime;
    private Vector2 pert;




    // this function sets the basics of our system
    void Awake()
    {
        
        // Masses are given as ratios to the Sun's GM: Mars 3e-7 and Jupiter 1e-3.
        GM = 1e-2f;
        GmM = GM*3*Mathf.Pow(10, -7);
        GmJ = GM*1e-3f;
 
        
        PlotScript = GameObject.Find("Window Graph");
        // scaleF scales Jupiter's pull before any acceleration or energy uses GmJ. A value of 1
        // leaves it unchanged.
        GmJ *= scaleF;
        orbitrk4();
    }

    public void orbitrk4()
    {

        tau = 0.01f;
        // Only indices 0..4 of the 300-slot arrays get filled, spanning 4 × 0.01 = 0.04 time
        // units. The rest stay zero.
        stepamount = 5;
        float MarsV = 5.082f;
        float JupV = 2.75f;
        float Marsx = 1.5f;
        float Jupx = 5.2f;
        initR = 1;

        
         // Each state is laid out as {x, y, vx, vy}.
         state = new float[]{Marsx, 0, 0, MarsV};
        state2 = new float[4];
        state3 = new float[]{Jupx, 0, 0, JupV };
        state4 = new float[4];
        // RMJ points from Mars to Jupiter. Both derivative functions read this field, so it stays
        // fixed through all four RK4 stages of a step.
        RMJ = new Vector2(state3[0] - state[0], state3[1] - state[1]); //initialize the distance from mars to jupiter


        //we initialize our energy values

        Vector2 ym = new Vector2(state[0], state[1]); //position in "r vector" of mars
        Vector2 vmars1 = new Vector2(state[2], state[3]); //velocity "v vector" of mars
        // Energy per unit mass: kinetic, minus the Sun's potential, minus Jupiter's potential.
        Eplotmars[0] = (Mathf.Pow(vmars1.magnitude, 2) / 2) - (GM / ym.magnitude) - (GmJ / RMJ.magnitude);

        Vector2 jy = new Vector2(state3[0], state3[1]);
        Vector2 jup1 = new Vector2(state3[2], state3[3]);

        float[] rk4evalm(float[] state) //every output for a particular input
        //in this case, state holds the position and the velocity
        {

            float[] slope1Array, slope2Array, slope3Array, slope4Array;
            float[] nextState = new float[4];

            slope1Array = rk4Eval2ndmars(state); //I want to evaluate the derivatives of the state values using the State values 



            for (int i = 0; i < state.Length; i++)
            {
                slope1Array[i] = slope1Array[i] * tau; //multiply each of the slopes with the dt/timestep
            }

            for (int i = 0; i < state.Length; i++)
            {
                // Classic RK4: k1 at the start, k2 and k3 at the half step, k4 at the full step,
                // then weights 1,2,2,1 over 6.
                nextState[i] = state[i] + slope1Array[i] / 2; //make a midpoint
            }

            slope2Array = rk4Eval2ndmars(nextState); //finind the derivative of the next state

            for (int i = 0; i < state.Length; i++)
            {
                slope2Array[i] = slope2Array[i] * tau;
            }

            for (int i = 0; i < state.Length; i++)
            {
                nextState[i] = state[i] + slope2Array[i] / 2; //finding a new midpoint using the midpoint we found before
            }

            slope3Array = rk4Eval2ndmars(nextState);
            for (int i = 0; i < state.Length; i++)
            {
                slope3Array[i] = slope3Array[i] * tau;
            }
            for (int i = 0; i < state.Length; i++)
            {
                nextState[i] = state[i] + (slope3Array[i]); // finding the rest of the next state using both midpoints to create a sense of a "half way point"
            }

            slope4Array = rk4Eval2ndmars(nextState);
            for (int i = 0; i < state.Length; i++)
            {
                slope4Array[i] = slope4Array[i] * tau;
            }

            for (int i = 0; i < state.Length; i++)
            {
                nextState[i] = state[i] + (slope1Array[i] + slope4Array[i] + 2.0f * (slope2Array[i] + slope3Array[i])) / 6.0f; //Use the weighted average of the parts of the state
            }

            return nextState;


        }

        void Planets() //we want to plot y, vx, vy
        {
            int period = 0;
            int period2 = 0;
            for (int i = 1; i < stepamount; i++)
            {


                // Mars moves first. RMJ is then rebuilt with the new Mars and the old Jupiter, so
                // Jupiter's step and Mars' energy both see the updated Mars.
                state2 = rk4evalm(state);
                rplotmars[i].x = state2[0];
                rplotmars[i].y = state2[1];
                state = state2;

                Vector2 ym = new Vector2(state2[0], state2[1]); //position in "r vector" of mars
                Vector2 vmars1 = new Vector2(state2[2], state2[3]); //velocity "v vector" of mars
                RMJ = new Vector2(state3[0] - state[0], state3[1] - state[1]);

                Eplotmars[i] = (Mathf.Pow(vmars1.magnitude, 2) / 2) - (GM / ym.magnitude) - (GmJ / RMJ.magnitude);

                state4 = rk4evalj(state3);
                rplotjup[i].x = state4[0];
                rplotjup[i].y = state4[1];
                state3 = state4;

                Vector2 jy = new Vector2(state3[0], state3[1]);
                Vector2 jup1 = new Vector2(state3[2], state3[3]);

                // Rebuilt again after Jupiter moves, so Jupiter's energy uses both new positions.
                RMJ = new Vector2(state3[0] - state[0], state3[1] - state[1]);
                Eplotjup[i] = (Mathf.Pow(jup1.magnitude, 2) / 2) - (GM / jy.magnitude) - (GmM / RMJ.magnitude);


                xvalues[i] = i * tau;

                // A return counts when the position is within 0.001 of the start in x and y. The
                // caps of 3 and 5 mean the stored time is from the third or fifth matching step.
                if (rplotmars[i].x + .001f >= rplotmars[0].x && rplotmars[i].y + .001f >= rplotmars[0].y && rplotmars[i].x - .001f <= rplotmars[0].x && rplotmars[i].y - .001f <= rplotmars[0].y && period < 3)
                {
                    MarsOrbitTime = i * tau;
                    period++;
                }
                if (rplotjup[i].x + .001f >= rplotjup[0].x && rplotjup[i].y + .001f >= rplotjup[0].y && rplotjup[i].x - .001f <= rplotjup[0].x && rplotjup[i].y - .001f <= rplotjup[0].y && period2 < 5)
                {
                    JupOrbitTime = i * tau;
                    period2++;
                }

            }

        }



        float[] rk4evalj(float[] state) //every output for a particular input
        {

            float[] slope1Array, slope2Array, slope3Array, slope4Array;
            float[] tempState = new float[4];

            slope1Array = rk4Eval2ndjup(state);
            for (int i = 0; i < state.Length; i++)
            {
                slope1Array[i] = slope1Array[i] * tau;
            }
            for (int i = 0; i < state.Length; i++)
            {
                tempState[i] = state[i] + slope1Array[i] / 2;
            }

            slope2Array = rk4Eval2ndjup(tempState);
            for (int i = 0; i < state.Length; i++)
            {
                slope2Array[i] = slope2Array[i] * tau;
            }
            for (int i = 0; i < state.Length; i++)
            {
                tempState[i] = state[i] + slope2Array[i] / 2;
            }

            slope3Array = rk4Eval2ndjup(tempState);
            for (int i = 0; i < state.Length; i++)
            {
                slope3Array[i] = slope3Array[i] * tau;
            }
            for (int i = 0; i < state.Length; i++)
            {
                tempState[i] = state[i] + (slope3Array[i]);
            }

            slope4Array = rk4Eval2ndjup(tempState);
            for (int i = 0; i < state.Length; i++)
            {
                slope4Array[i] = slope4Array[i] * tau;
            }
            for (int i = 0; i < state.Length; i++)
            {
                tempState[i] = state[i] + (slope1Array[i] + slope4Array[i] + 2.0f * (slope2Array[i] + slope3Array[i])) / 6.0f;
            }

            return tempState;
        }



        //Plotting the energy vs time


        Eplotjup[0] = (Mathf.Pow(jup1.magnitude, 2) / 2) - (GM / jy.magnitude) - (GmM / RMJ.magnitude);

        xvalues[0] = 0;
        // Index 0 must be set before Planets, because the return checks compare against it.
        rplotmars[0].x = state[0];
        rplotmars[0].y = state[1];
  
        rplotjup[0].x = state3[0];
        rplotjup[0].y = state3[1];



        // pertforce also sets ymag to Mars' starting distance. pert is then zeroed.
        pert = pertforce(state);
        pert = new Vector2(0f, 0f);


        Planets();

    }
    public Vector2 pertforce(float[] state)
    {
        //This is the function for planetary pertubaation force away from the sun

        y = new Vector2(state[0], state[1]);
        ymag = y.magnitude;

        // Points away from the Sun with 1% of the size of the Sun's gravity.
        return (GM * y) / (Mathf.Pow(ymag, 3)) * 0.01f;
    }
    //this is the function deisnged for rk4 method, we calculate the derviatives of our states
    public float[] rk4Eval2ndmars(float[] states1) // we are calling new y's and new v's thus new accelerations
    {

        Vector2 y = new Vector2(states1[0], states1[1]);
        Vector2 v = new Vector2(states1[2], states1[3]);


        float ymag = y.magnitude;
        //  a = -(GM * r) / (r ^ 3)
        accel = -(GM * y) / (Mathf.Pow(ymag, 3)) + (GmJ*RMJ)/(Mathf.Pow(RMJ.magnitude,3));
        //this is calulating the acceleration, acceleration is the derivative of velocity


        float[] accelReturn = new float[4];//return the derivative array
        accelReturn[0] = v.x;
        accelReturn[1] = v.y;
        accelReturn[2] = accel.x;
        accelReturn[3] = accel.y;
        return accelReturn;
    }

    public float[] rk4Eval2ndjup(float[] states)
    {


        Vector2 y = new Vector2(states[0], states[1]);
        Vector2 v = new Vector2(states[2], states[3]);

        float ymag = y.magnitude;
        //  a = -(GM * r) / (r ^ 3)
        accel = -(GM * y) / (Mathf.Pow(ymag, 3)) - (GmM * RMJ) / (Mathf.Pow(RMJ.magnitude, 3));
        // A new array is assigned to the parameter, so the caller's state array is not
        // overwritten.
        states = new float[4];
        states[0] = v.x;
        states[1] = v.y;
        states[2] = accel.x;
        states[3] = accel.y;

        return states;

    }
    private void Update()
    {

        if (Input.GetKeyDown("space")) //will plot jupiter energy
        {
            // The x values are step times i × tau.
            PlotScript.GetComponent<Window_Graph2>().squareGraph(xvalues, Eplotjup, 0f, "Jupiter Energy", Color.black);
        }
        if (Input.GetKeyDown("a")) //will plot mars energy
        {
            PlotScript.GetComponent<Window_Graph2>().squareGraph(xvalues, Eplotmars, 0f, "Mars Energy", Color.black);
        }  
        if (Input.GetKeyDown(KeyCode.Escape)) //toggle graph window
        {
                        // onoff starts false, so the first Escape hides the window and later
                        // presses alternate.
                        PlotScript.SetActive(onoff);
                if (onoff == false)
                {
                    onoff = true;
                }
                else{
                        onoff = false;
                }           
           }
    }
    /// <summary>
    /// Returns the field array itself, so later writes to rplotmars are visible to the caller.
    /// </summary>
    public Vector2[] callMars()
    {
        return rplotmars;
    }
    public Vector2[] callJup()
    {
        return rplotjup;
    }
}
