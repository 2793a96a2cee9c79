using UnityEngine;

/// <summary>
/// Integrates one orbit around the Sun in AU and years with Euler-Cromer, 21 passes chained end to
/// start.
/// </summary>
public class OrbitComet : MonoBehaviour
{
    private float GM, tau;
    private int stepamount;
    private float initV;
    private float initR;
    public Vector2[] vplot = new Vector2[20000];
    public float[] average_velovity = new float[40];
    public Vector2[] rplotT = new Vector2[20000];
    public Vector2[] accel = new Vector2[20000];
    private float vAverage; //useless its calculated from theta but this is a backup
    private int orbitN, lasti;


    public void Awake()
    {
        

        orbitN = 40;
        print("working");
       Euler_CromerMethod();
       
        

    }
    private void Euler_CromerMethod()
    {


        // GM = 4π² (about 39.48 AU³/yr²) with speed 2π AU/yr at 1 AU gives a circular orbit with a
        // period of 1 year.
        GM = 4 * Mathf.Pow(Mathf.PI, 2);
        tau = 0.03f;
        stepamount = 5500;
        initV = 2 * Mathf.PI;
        initR = 1;

        vplot[0] = new Vector2(0, initV);
        rplotT[0] = new Vector2(initR, 0);
        vAverage = 0;
        lasti = 0;


	// vplot as the velocty at a particular moment: for loop to solve for it at every instant needed
        for (int n = 0; n < 21; n++)
        {
            // Velocity is updated before position, and position uses the new velocity. That order
            // is what makes this Euler-Cromer rather than plain Euler.
            for (int i = 1; i < stepamount; i++)
            {
	    // calculating acceleration
            accel[i - 1] = acceleration(vplot[i - 1], rplotT[i - 1]);
	    // calculating velocity
            vplot[i] = vplot[i - 1] + tau * accel[i - 1];
	    // calculating position
            rplotT[i] = rplotT[i - 1] + tau * vplot[i];
	    // calculating a period
            if (rplotT[0].y >= 0 && rplotT[0].x >= 0)
            {
                // Crossing the start point from below in the first quadrant ends a period. Setting
                // i past stepamount leaves the inner loop.
                if (rplotT[i].x >= rplotT[0].x && rplotT[i].y >= rplotT[0].y && rplotT[i - 1].x >= rplotT[0].x && rplotT[i - 1].y <= rplotT[0].y)
                {
                    lasti = i;
                    i = stepamount + 1;
                }

            }
            else
            {
                print("error");
            }

            if (rplotT[0].y >= 0 && (rplotT[0].x <= 0))
            {
                if (rplotT[i].x <= rplotT[0].x && rplotT[i].y <= rplotT[0].y && rplotT[i - 1].x >= rplotT[0].x && rplotT[i - 1].y >= rplotT[0].y)
                {
                    lasti = i;
                    i = stepamount + 1;
                    print("working");
                }

            }
        }

	// calculating average velocities, then the next orbit starts from the point reached at rplotT[lasti] and vplot[lasti]
            average_velovity[n] = Mathf.Pow((rplotT[lasti].sqrMagnitude - rplotT[0].sqrMagnitude) / (lasti * tau), 2) / 2;
            rplotT[0] = rplotT[lasti];
            vplot[0] = vplot[lasti];
        }

    }

    //This function Calculates the aceelration for the problem
    private Vector2 acceleration(Vector2 vel, Vector2 pos)
    {
        Vector2 Acceleration = new Vector2();
        // gravity towards the sun plus a small push along the velocity
        Acceleration.x = -GM / Mathf.Pow(pos.magnitude, 3) * pos.x + GM / (100 * Mathf.Pow(pos.magnitude, 2) * vel.magnitude) * vel.x;
        Acceleration.y = -GM / Mathf.Pow(pos.magnitude, 3) * pos.y + GM / (100 * Mathf.Pow(pos.magnitude, 2) * vel.magnitude) * vel.y;

        return Acceleration;


    }
}
