/*
 * Integrates one body around a fixed central mass with fourth-order Runge-Kutta, in units where GM
 * = 4π² (AU and years). Awake runs rk4a. It starts at (1, 0) with velocity (0, 2π), takes 199
 * steps of tauGen = 0.02 through rk4Step, and appends each x, y pair to rplot. orbitrk4 and
 * rk4Step both evaluate rk4Eval2nd four times per step and combine the slopes, and rk4Eval2nd
 * overwrites the shared fields y, v, ymag and accel on every call. rk4Adapt changes tauGen by
 * comparing one full step with two half steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrbitalProblem : MonoBehaviour
{
    private float GM, tau, time, m, adaptErr;
    private float[] state,state2;
    private int stepamount;
    private float initV, initR,tauGen;
    private Vector2 y,v,accel;
    public List<float> rplot;
    public List<float> thetaplot;
    private Vector2 pert;
    public float ymag;
    /// <summary>
    /// k1 to k4 hold each stage's derivative already multiplied by the step, so they are increments
    /// of position and velocity rather than rates.
    /// </summary>
    public float [] k1, k2, k3, k4;

    void Awake()
    {
        rk4a();
    }

    // RK4 Method
    public void orbitrk4()
    {
        // With GM = 4π² and r = 1, the circular speed sqrt(GM/r) is exactly 2π, so these starting
        // values give a circular orbit with a one-year period.
        GM = 4 * Mathf.Pow(Mathf.PI,2);
        tau = 0.02f;
        stepamount = 200;
        initV = 2*Mathf.PI;
        initR = 1;


        //initial condition: position = 1AU, velocity = 2*pi AU/yr, theta = 0
        state = new float[]{1, 0, 0, initV};
        state2 = new float[4];

        time = 0;
        // rplot is flat: point n sits at indices 2n and 2n+1, so 200 points fill 400 entries.
        rplot.Add(state[0]);
        rplot.Add(state[1]);

        // pertforce is evaluated, but pert is then zeroed, so rk4Eval2nd uses pure inverse-square
        // gravity.
        pert = pertforce(state);
        pert = new Vector2(0f, 0f);

        // 199 steps of 0.02 yr cover 3.98 yr, close to four full circles.
        for (int i = 1; i < stepamount; i++)
        {
            k1 = rk4Eval2nd(state);
            for(int k = 0; k < state.Length; k++){
                k1[k] = k1[k]*tau;
            }
            for(int k = 0; k < state.Length; k++){
                state2[k] = state[k] + k1[k]/2;
            }
            
            k2 = rk4Eval2nd(state2);
            for(int k = 0; k < state.Length; k++){
                k2[k] = k2[k]*tau;
            }
            for(int k = 0; k < state.Length; k++){
                state2[k] = state[k] + k2[k]/2;
            }

            k3 = rk4Eval2nd(state2);
            for(int k = 0; k < state.Length; k++){
                k3[k] = k3[k]*tau;
            }
            for(int k = 0; k < state.Length; k++){
                // The fourth stage samples at the full step, unlike the two midpoints before it.
                state2[k] = state[k] + k3[k];
            }

            k4 = rk4Eval2nd(state2);
            for(int k = 0; k < state.Length; k++){
                k4[k] = k4[k]*tau;
            }
            for(int k = 0; k < state.Length; k++){
                // Weights of 1, 2, 2 and 1 over 6 form the RK4 update.
                state2[k] = state[k] + (k1[k] + k4[k] + 2f*(k2[k] + k3[k]))/6f;
            }

            //state[0] = x, state[1] = y

            rplot.Add(state2[0]);
            rplot.Add(state2[1]);
            //updating the position and velocity
            for(int k = 0; k < state.Length; k++)
            {
                // Values are copied element by element so that state and state2 remain separate
                // arrays.
                state[k] = state2[k];
            }
            time += i*tau;
        }
    }
    /// <summary>
    /// Uses the same start and step count as orbitrk4, but every step goes through rk4Step with
    /// tauGen.
    /// </summary>
    public void rk4a()
    {
        GM = 4 * Mathf.Pow(Mathf.PI,2);
        tauGen = 0.02f;
        stepamount = 200;
        initV = 2*Mathf.PI;
        initR = 1;


        //initial condition: position = 1AU, velocity = 2*pi AU/yr, theta = 0
        state = new float[]{1, 0, 0, initV};
        state2 = new float[4];

        time = 0;
        rplot.Add(state[0]);
        rplot.Add(state[1]);

        pert = pertforce(state);
        pert = new Vector2(0f, 0f);

        for (int i = 1; i < stepamount; i++)
        {
            // rk4Step returns the field state2 itself, so its values must be copied into state
            // before the next call overwrites them.
            state2 = rk4Step(state,tauGen);
            
            //state[0] = x, state[1] = y

            rplot.Add(state2[0]);
            rplot.Add(state2[1]);
            //updating the position and velocity
            for(int k = 0; k < state.Length; k++)
            {
                state[k] = state2[k];
            }
            time += i*tau;
        }
    }

    public Vector2 pertforce(float[] state)
    {
        //This is the function for planetary pertubaation force away from the sun
	    
        y = new Vector2(state[0],state[1]);
        ymag = y.magnitude;
        
        return (GM*y/(Mathf.Pow(ymag,3))*0.01f);
    }
    
    //this is the function deisnged for rk4 method, we calculate the derviatives of our states
    public float[] rk4Eval2nd(float[] states) // we are calling new y's and new v's thus new accelerations
    {

        y = new Vector2(states[0],states[1]);
        v = new Vector2(states[2],states[3]);

        ymag = y.magnitude; 
        // At (1, 0) this gives (-4π², 0), about (-39.48, 0), pointing at the origin.
        accel = -(GM * y)/(Mathf.Pow(ymag,3)) + pert; //this is calulating the acceleration, acceleration is the derivative of velocity, perturbation is something additional
        

        // The derivative order matches the state: the rate of x, y is velocity and the rate of vx,
        // vy is acceleration.
        float[] accelReturn = new float[4];//return the derivative array
        accelReturn[0] = v.x;
        accelReturn[1] = v.y;
        accelReturn[2] = accel.x;
        accelReturn[3] = accel.y;
        return accelReturn;
    }
    /// <summary>
    /// The tau parameter shadows the field, so each call steps by whatever size it is given.
    /// </summary>
    private float[] rk4Step(float[] state, float tau)
    {
        k1 = rk4Eval2nd(state);
        for(int k = 0; k < state.Length; k++){
            k1[k] = k1[k]*tau;
        }
        for(int k = 0; k < state.Length; k++){
            state2[k] = state[k] + k1[k]/2;
        }
        
        k2 = rk4Eval2nd(state2);
        for(int k = 0; k < state.Length; k++){
            k2[k] = k2[k]*tau;
        }
        for(int k = 0; k < state.Length; k++){
            state2[k] = state[k] + k2[k]/2;
        }

        k3 = rk4Eval2nd(state2);
        for(int k = 0; k < state.Length; k++){
            k3[k] = k3[k]*tau;
        }
        for(int k = 0; k < state.Length; k++){
            state2[k] = state[k] + k3[k];
        }

        k4 = rk4Eval2nd(state2);
        for(int k = 0; k < state.Length; k++){
            k4[k] = k4[k]*tau;
        }
        for(int k = 0; k < state.Length; k++){
            state2[k] = state[k] + (k1[k] + k4[k] + 2f*(k2[k] + k3[k]))/6f;
        }
        return state2;
    }

    private float[] rk4Adapt(float[] rk4xy){
        float[] xySol = rk4xy;
        float safety,maxFactor,maxT,tauN,tauOld;
        float[] xy3 = new float[4];
        float[] xy4 = new float[4];
        float[] y2 = new float[4];
        float[] error = new float[4];

        float err = 0.0f, errNorm, tau1;

        safety = 0.9f;
        maxFactor = 4;
        maxT = tauGen;

        adaptErr = Mathf.Pow(10,-3);

        float x2,v2,x3,v3;
        int t = 0;

        for (int i = 0, j = 100; i < j; i++){
            // One step of tauGen is compared with two half steps, and their difference estimates
            // the local error.
            tau1 = tauGen*0.5f;
            y2 = rk4Step(xySol,tau1);
            tau1 = tauGen*0.5f;
            xy4 = rk4Step(y2,tau1);

            x2 = xy4[0];
            v2 = xy4[1];
            x3 = xy4[2];
            v3 = xy4[3];

            xy3 = rk4Step(xySol,maxT);
            xy4 = new float[]{x2,v2,x3,v3};

            for(int k = 0; k < xy4.Length; k++){
                error[k] = xy3[k] - xy4[k];
            }

            errNorm = 0;
            for (int k = 0; k < xy4.Length; k++){
                errNorm += error[k]*error[k];
            }
            // err is the ratio of tolerance to error, and the new step scales as its fifth root.
            // For example, errNorm = 0.032 gives err = 1/32 and tauN = tauGen/2.
            errNorm = Mathf.Sqrt(errNorm);
            err = adaptErr/errNorm;
            tauN = tauGen*Mathf.Pow(err,0.2f);
            tauOld = tauGen;

            // safety shrinks the proposal to 90%, and the two tests compare it with four times and
            // a quarter of the old step.
            if(safety*tauN > tauOld*maxFactor)
            {
                tauGen = tauOld*maxFactor;
            }
            if(safety*tauN < tauOld/maxFactor){
                tauGen = tauOld/maxFactor;
            }
            else{
                tauGen = safety*tauN;
                print(errNorm);
                print("here");
            }

            // The loop ends once err < 1, which is when errNorm exceeds adaptErr. t records this
            // so that xy4 is returned, and after 100 passes without it the result is all zeros.
            if(err < 1f){
                i = j + 1;
                print(err);
                print(tauGen);
                t = 1;
            }
            if(i == j-1){
                print("error");
            }
        }
        if(t==1){
            return xy4;}
        else{
            return new float[]{0,0,0,0};
        }
    }


}
