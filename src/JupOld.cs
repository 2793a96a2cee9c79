using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

/// <summary>
/// RK4 for two planets around a fixed sun at the origin, each also pulled by the other.
/// </summary>
public class JupOld : MonoBehaviour
{
    float GM;//R, states
    /// <summary>
    /// GmM = 4π^2 * 3.2e-7 ≈ 1.26e-5.
    /// </summary>
    float GmM = 4 * Mathf.Pow(Mathf.PI, 2) * 3.2f * Mathf.Pow(10, -7);//solving E = 0.5 m v^2 - GM m /r^2 in plot of energy
    /// <summary>
    /// GmJ = 4π^2 * 9.8e-4 ≈ 0.0387 before scaleF.
    /// </summary>
    float GmJ = 4 * Mathf.Pow(Mathf.PI, 2) * 9.8f * Mathf.Pow(10, -4);//and using scale factor to see changes in 
    float tau; float m;//dynamics for newton method problem
    float[] state; float[] state2; //as there are going to be two target values for calculating new x,nv, y,nv
    //these arrays are defined in Euler,rk4 and verlet methods as x[0] = state2[0] = states[0]
    //state 2 used for rk4 method
    float[] state3; float[] state4; //same as 2, used for rk4 method for jupiter and mars to be simulated.
    bool stepcon;
    bool scalecon;
    bool taucon;
    int stepamount;
    float initV; float initR;//inital pos and velocity
    Vector2 y; Vector2 v; Vector2 accel;//vectors used to change between x,y form and resolve force & accel vectors
    //these vectors are then used to fit back into the arrays above and are defined again by these arrays
    GameObject PlotScript;//Window master object used to make the orbitr4 graphs dependent on stepamount for x limiter
    bool onoff;
    Vector2[] rplotmars;//vector array used to fit r profile points into the WG3 function to 
    Vector2[] rplotjup;//make an r orbit path graph vs t ins step and time.
    public float[] Eplotjup;
    public float[] Eplotmars;
    float[] xvalues;
    public List<float> thetaplot;
    float scaleF;//scale factor
    Vector2 RMJ;
    public float ymag;
    public float MarsOrbitTime;
    public float JupOrbitTime;
    Vector2 pert;
    public InputField tauEdit;// inputfield
    public InputField stepEdit;// inputfield
    public InputField scaleEdit;// inputfield
    private void Awake()
    {
        // Arrays are sized from stepamount, which must be at least 10 for the read of Eplotmars[9]
        // below.
        tau = 0.1f; stepamount = 10;
        scaleF = 1;//I discovered that when I just changed scaleF that the 
        //r plot would be screwed up with 2 solar differences so scale factor was changed to be pos.
        //according to the lab notes the amplitude between orbits would be the sam
        //Each algorithm more or less given as a time evaluation distance from 0 to the end of the stepsize which is
        //dependent on the Time array (x-axis Plot) and the evaluation t[m - 1] (but not for Euler Cromer method or rk4
        rplotmars = new Vector2[stepamount];//r-profile matrix
        rplotjup = new Vector2[stepamount];//r-profile matrix
        Eplotjup = new float[stepamount];
        Eplotmars = new float[stepamount];
        xvalues = new float[stepamount];
        PlotScript = GameObject.Find("Window Graph");//Call window graph object to limit size of panel 
        //that is displaying graph so that it matches with the distance given by stepsize (limiter dependent),
        //using boolean algebra will turn on and turn of object as to not mask the user's viewing experience
        PlotScript.SetActive(onoff);
        // Read before orbitrk4 fills the array, so it prints 0.
        print(Eplotmars[9]);
        // setScale rebuilds GmJ from its unscaled value before applying scaleF.
        GmJ *= scaleF;//dynamics of system is dependent on mass of jupiter being smaller than mars
        orbitrk4();//I ran into problems starting scaleF while keeping mass of jupiter 9.8 like stated in lab 7
        //now planets should orbit without out of bounds or boarder problems

    }
    public void runsim()//program reset method used button from initialize to reset array values
    {//if stepamount, scalefactr and tau all change then this can be played
        // Runs only once all three setters have been called at least once. The flags are never
        // cleared, so every later call reruns.
        if (stepcon && scalecon && taucon)
        {
            // Arrays are resized to the current stepamount, which must be at least 1 because index
            // 0 is written first.
            rplotmars = new Vector2[stepamount];
            rplotjup = new Vector2[stepamount];
            Eplotjup = new float[stepamount];
            Eplotmars = new float[stepamount];
            xvalues = new float[stepamount];
            // orbitrk4 appends to KinEnergy, so it is emptied first to keep one entry per step.
            KinEnergy.Clear();
            orbitrk4();
        }
    }
    public void orbitrk4()//same approach to inputs and initial conditions as p1
    {//method that "evaluates and defines k1,k2,k3 and k4 functions
        GM = 4 * Mathf.Pow(Mathf.PI, 2);//so that the 4.pi^2 doesn't have to be called multiple instances
        // Circular speed sqrt(GM/r) is about 5.13 at r = 1.5 and about 2.755 at r = 5.2. These
        // starting speeds sit near those values.
        float initV = 5.082f;
        float initVJ = 2.75f;
        float initR = 1.5f;
        float initRJ = 5.2f;
        this.initR = 1f;
        //now we evaluate and get the next values, this is updated and then looped again
        state = new float[] { initR, 0, 0, initV};
        state2 = new float[4];
        state3 = new float[]{ initRJ, 0, 0, initVJ};
        state4 = new float[4];
        // RMJ points from the inner planet to Jupiter. It stays fixed during each RK4 step and is
        // updated only between steps.
        RMJ = new Vector2(state3[0] - state[0], state3[1] - state[1]);
        Vector2 pos0 = new Vector2(state[0], state[1]);
        Vector2 vel0 = new Vector2(state[2], state[3]);
        // Total energy of the inner planet, scaled by its mass: v^2/2 - GM/r - GmJ/|RMJ|.
        Eplotmars[0] = 3.2f * Mathf.Pow(10, -7) * ((Mathf.Pow(vel0.magnitude, 2) / 2) - (GM / pos0.magnitude) - (GmJ / RMJ.magnitude));
        KinEnergy.Add(3.2f * Mathf.Pow(10, -7) * Mathf.Pow(vel0.magnitude, 2) / 2);
        Vector2 posJ0 = new Vector2(state3[0], state3[1]);
        Vector2 velJ0 = new Vector2(state3[2], state3[3]);
        Eplotjup[0] = 9.8f * Mathf.Pow(10, -4) * scaleF * ((Mathf.Pow(velJ0.magnitude, 2) / 2) - (GM / posJ0.magnitude) - (GmM / RMJ.magnitude));
        xvalues[0] = 0;
        rplotmars[0].x = state[0]; rplotmars[0].y = state[1];
        rplotjup[0].x = state3[0]; rplotjup[0].y = state3[1];
        pert = pertforce(state);
        pert = new Vector2(0, 0);
        // Returns a new array and leaves its input unchanged; the step size comes from the field
        // tau.
        float[] rk4evalm(float[] state)
        {//for loop used to multiply k matrix by tau step
         //as I could only apply this for the state2 instance I made this method with no purpose but to return
         //k1,k2,k3,k4 with values
            float[] k1 = rk4Eval2ndmars(state);
            for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
            {
                k1[m] = k1[m] * tau;
            }
            float[] xyz = new float[4];
            for (int m = 0; m < state.Length; m++)//then new x,y,vx,vy are defined to be used to evaluate k2
            {
                xyz[m] = state[m] + k1[m] / 2;
            }
            float[] k2 = rk4Eval2ndmars(xyz);//function here is needed to evaluate k2
            for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
            {
                k2[m] = k2[m] * tau;
            }
            for (int m = 0; m < state.Length; m++)//then new x,y,vx,vy are defined to be used to evaluate k3
            {
                xyz[m] = state[m] + k2[m] / 2;
            }
            float[] k3 = rk4Eval2ndmars(xyz);//function here is needed to evaluate k3
            for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
            {
                k3[m] = k3[m] * tau;
            }
            for (int m = 0; m < state.Length; m++)//then new x,y,vx,vy are defined to be used to evaluate k4
            {
                xyz[m] = state[m] + k3[m];
            }
            float[] k4 = rk4Eval2ndmars(xyz);//function here is needed to evaluate k4
            for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
            {
                k4[m] = k4[m] * tau;
            }
            for (int m = 0; m < state.Length; m++)//new x,y,vx,vy determined by the main rk4 method
            {//using the k's just determined and the old x,y,vx,vy
                xyz[m] = state[m] + (k1[m] + k4[m] + 2 * (k2[m] + k3[m])) / 6;
            }
            return xyz;
        }
        //since the planets are both needed to apply force to each other there are points of need to make combined
        //initial conditions, which is only defined in certain methods
        void Planets()
        {//algorithm need for making one for each planet
         //it made more sense to make both algorithms in one method and have the preceding methods be the solutions for
         // the given body
            int period = 0;
            int period2 = 0;
            // Index 0 holds the initial state, so stepamount - 1 steps are taken.
            for (int m = 1; m < stepamount; m++)//for loop limited and dependent on the stepsize that defined it,
            {
                state2 = rk4evalm(state);
                rplotmars[m].x = state2[0]; rplotmars[m].y = state2[1]; //primary way to push vectors into arrays so they can be plotted in Window_Graph3.cs
                state = state2;
                Vector2 pos = new Vector2(state2[0], state2[1]);
                Vector2 vel = new Vector2(state2[2], state2[3]);
                RMJ = new Vector2(state3[0] - state[0], state3[1] - state[1]);
                Eplotmars[m] = 3.2f * Mathf.Pow(10, -7) * ((Mathf.Pow(vel.magnitude, 2) / 2) - (GM / pos.magnitude) - (GmJ / RMJ.magnitude));
                KinEnergy.Add(3.2f * Mathf.Pow(10, -7) * Mathf.Pow(vel.magnitude, 2) / 2);
                //now we can calculate our array for energy later to be pushed into graph script
                state4 = rk4evalj(state3);
                rplotjup[m].x = state4[0]; rplotjup[m].y = state4[1];
                state3 = state4;
                Vector2 posJ = new Vector2(state3[0], state3[1]);
                Vector2 velJ = new Vector2(state3[2], state3[3]);
                RMJ = new Vector2(state3[0] - state[0], state3[1] - state[1]);
                Eplotjup[m] = 9.8f * Mathf.Pow(10, -4) * scaleF* ((Mathf.Pow(velJ.magnitude, 2) / 2) - (GM / posJ.magnitude) - (GmM/ RMJ.magnitude));
                // With tau = 0.1 the time axis reads 0, 0.1, 0.2, ...
                xvalues[m] = m * tau;
                // A match means being within 0.001 of the start in both x and y. The time of the
                // latest match is kept, up to three matches. Neighbouring steps inside that box
                // each count.
                if ((rplotmars[m].x + 0.001f >= rplotmars[0].x && rplotmars[m].y + 0.001f >= rplotmars[0].y) && (rplotmars[m].x - 0.001f <= rplotmars[0].x && rplotmars[m].y - 0.001f <= rplotmars[0].y) && period < 3)
                {
                    MarsOrbitTime = m * tau;
                    period +=1;
                }
                // Same test for Jupiter, up to five matches.
                if ((rplotjup[m].x + 0.001f >= rplotjup[0].x && rplotjup[m].y + 0.001f >= rplotjup[0].y) && (rplotjup[m].x - 0.001f <= rplotjup[0].x && rplotjup[m].y - 0.001f <= rplotjup[0].y) && period2 < 5)
                {
                    JupOrbitTime = m * tau;
                    period2+=1;
                }
            }
        }

        float[] rk4evalj(float[] state)
        {//for loop used to multiply k matrix by tau step
         //as I could only apply this for the state2 instance I made this method with no purpose but to return
         //k1,k2,k3,k4 with values
            float[] xyz = new float[4];
            float[] k1 = rk4Eval2ndjup(state);
            for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
            {
                k1[m] = k1[m] * tau;
            }
            for (int m = 0; m < state.Length; m++)//then new x,y,vx,vy are defined to be used to evaluate k2
            {
                xyz[m] = state[m] + k1[m] / 2;
            }
            float[] k2 = rk4Eval2ndjup(xyz);//function here is needed to evaluate k2
            for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
            {
                k2[m] = k2[m] * tau;
            }
            for (int m = 0; m < state.Length; m++)//then new x,y,vx,vy are defined to be used to evaluate k3
            {
                xyz[m] = state[m] + k2[m] / 2;
            }
            float[] k3 = rk4Eval2ndjup(xyz);//function here is needed to evaluate k3
            for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
            {
                k3[m] = k3[m] * tau;
            }
            for (int m = 0; m < state.Length; m++)//then new x,y,vx,vy are defined to be used to evaluate k4
            {
                xyz[m] = state[m] + k3[m];
            }
            float[] k4 = rk4Eval2ndjup(xyz);//function here is needed to evaluate k4
            for (int m = 0; m < state.Length; m++)//for loop used to multiply k matrix by tau step
            {
                k4[m] = k4[m] * tau;
            }
            for (int m = 0; m < state.Length; m++)//new x,y,vx,vy determined by the main rk4 method
            {//using the k's just determined and the old x,y,vx,vy
                xyz[m] = state[m] + (k1[m] + k4[m] + 2 * (k2[m] + k3[m])) / 6;
            }
            return xyz;
        }
        Planets(); 
    }
    public Vector2 pertforce(float[] state)
    {//unused but can be used to stimulate predators in orbit if we wish to go down the line of including external
        //variables like a real ecosystem
        y = new Vector2(state[0],state[1]);
        ymag = y.magnitude;
        return (GM * y) / Mathf.Pow(ymag, 3) * 0.01f;
    }
    public float[] rk4Eval2ndmars(float[] states1)
    {
        Vector2 y = new Vector2(states1[0], states1[1]);
        Vector2 v = new Vector2(states1[2], states1[3]);
        float ymag = y.magnitude;
        // Plus sign: RMJ points toward Jupiter, so this term pulls the inner planet toward it.
        accel = -(GM * y) / Mathf.Pow(ymag, 3) + GmJ * RMJ / Mathf.Pow(RMJ.magnitude, 3);//vector2 variables that are later put into the
                                                                                 //k1,k2,k3,v4 matrix to be returned
        return new float[] { v.x, v.y, accel.x, accel.y };
    }
    public float[] rk4Eval2ndjup(float[] states)
    {
        Vector2 y = new Vector2(states[0], states[1]);
        Vector2 v = new Vector2(states[2], states[3]);
        float ymag = y.magnitude;
        // Minus sign: Jupiter is pulled back along RMJ toward the inner planet.
        accel = -(GM * y) / Mathf.Pow(ymag, 3) - GmM * RMJ / Mathf.Pow(RMJ.magnitude, 3);//vector2 variables that are later put into the
        states = new float[] { v.x, v.y, accel.x, accel.y };
        //k1,k2,k3,v4 matrix to be returned
        return states;
    } // Update is called once per frame
    void Update()
    {//originally made for testing, then used for showing graph that you want depending on what key is clicked
        // Space plots Jupiter's energy and "a" the inner planet's. Drawing goes to the graph
        // object even while it is hidden.
        if(Input.GetKeyDown("space"))
        {
            PlotScript.GetComponent<Window_Graph2>().squareGraph(xvalues, Eplotjup,0,"Jupiter Energy", Color.black);
        }
        if (Input.GetKeyDown("a"))//called by clicking "a"
        {
            PlotScript.GetComponent<Window_Graph2>().squareGraph(xvalues, Eplotmars,0,"Mars Energy", Color.black);

        }
        if (Input.GetKeyDown(KeyCode.RightShift))
        {//boolean algebra controlling visibility on r.shift
            if (onoff == false)
            {
                onoff = true;
            }
            else
            {
                onoff = false;
            }
            PlotScript.SetActive(onoff);
        }
    }
    public Vector2[] callMars()
    {
        return rplotmars;
    }
    public Vector2[] callJup()
    {
        return rplotjup;
    }
    public float EnergyMars(int count)
    {//client functions
        return Eplotmars[count];
    }
    /// <summary>
    /// Returns the step size tau.
    /// </summary>
    public float TimeOrbit()
    {
        return tau;
    }
    List<float> KinEnergy = new List<float>();
    /// <summary>
    /// KinEnergy holds stepamount entries after a run; an index past that throws.
    /// </summary>
    public float KineticEnergyMars(int count)
    {
        print(count);
        return KinEnergy[count];
    }
    //native button event functions
    public void setTau() 
    {
        // The flag is set even when parsing fails; tau then keeps its previous value. Zero is
        // accepted and leaves both planets in place.
        taucon = true;
        float tau_in = 0;//we return the tau variable back to zero so that
        //pressing the button has no effect unless there is an actual value floating point put into the box
        //if put into the box then the value will be overwritten
        if (float.TryParse(tauEdit.text, out tau_in))
        {//run if statement so that pressing initialize does not cause an error depending on the value added
            tau = float.Parse(tauEdit.text);//the localized variable tau is set to be included into the rk4 method threshold
        }
    }
    public void setSteps()
    {//same with above but also
        stepcon = true;
        int steps = 0;
        if (int.TryParse(stepEdit.text, out steps))
        {
            // A failed parse keeps the old value. A negative count makes the array allocation in
            // runsim throw.
            stepamount = int.Parse(stepEdit.text);//as there is now a new size needed to be called for the for loop controlling method
        }//the limit is changed depending on the amount of steps stimatable
    }
    public void setScale()
    {
        scalecon = true;
        // Rebuilding from the base value stops repeated calls compounding: scale 2 applied twice
        // gives 2x, not 4x.
        GmJ = 4 * Mathf.Pow(Mathf.PI, 2) * 9.8f * Mathf.Pow(10, -4);//this has to be applied to prevent
        //overwriting of the initial condition <- when scalemethod is called and playerpref2 already called
        float scale = 0;
        if (float.TryParse(scaleEdit.text, out scale))
        {
            scaleF = float.Parse(scaleEdit.text);
        }
        GmJ *= scaleF;//set scale is used to reset the variables that are needed to make the orbit stable again
        //because this simulation does not run well at the starting position if scale factor has been used 
        //before playerpref2 is called
    }
}
