using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MathNet.Numerics.LinearAlgebra.Double;

/*The use of SKL is a paradigm of changing the variable N to M in instances where the data has a non-random uncertainty
 with variable numbers to fit and evaluate the x^2 value of the spread of data
 I have seperated this form of fitting into two sections of methods, using sigma to evaluating random fluctuations
 and without the use of sigma to evaluate non-random fluctuations (random fluctuations are
 the errors associated with the measurement techniques, whereas non-random fluctations
 are associated with variables that cannot be classed as measurement errors and can have a systematic 
 approach to determining reasons for fluctuations in the data)*/
public class Fitting_tools : MonoBehaviour
{
    /// <summary>
    /// Weighted least squares for y = a[0] + a[1]*x. A one-entry sigma gives every point weight 1
    /// and its value is ignored. Any other length mismatch prints an error and still plots an empty
    /// yy.
    /// </summary>
    public void linearFit(List<float> x,List<float> y, List<float> sigma)
    {
        /*defining list's array's and variables needed for assignment (N represents number of points)
         y = a + bx not using math.net library
        function dependent on x,y, sigma*/

        List<float> weight = new List<float>();
        float[] a = new float[2]; float[] sigmaa = new float[2];
        List<float> yy = new List<float>();
        float N = 0;
        float Y = 0;
        float Y2 = 0;
        float X = 0;
        float X2 = 0;
        float YX = 0;
        float divideThis = 0;
        float counter = 0;
        //variables defined
        if (sigma.Count == x.Count || sigma.Count == 1)
        {//the program will run two different instances, if sigma is equal to all x or if used to weight all the data
         //the difference between this and al is just the "random fluctuations" that the errors in the mean time average
         //could have been just clumsiness given by the method
            for (int i = 0; i < x.Count; i++)
            {//the for loop now is used to populate all the variables defined above
             //weighting 1 / sigma^2 so that if sigma is just random then it can cancel with itself and end up
             //with weighting one
                if (sigma.Count == 1)
                {
                    weight.Add(1);
                }
                else
                {
                    weight.Add(Mathf.Pow(sigma[i], -2));
                }
                // Weighted sums for the normal equations. For x = 0..5, y = 2x, weights 1: N=6,
                // X=15, X2=55, Y=30, YX=110.
                N = N + weight[i];
                X = X + x[i] * weight[i];
                Y = Y + y[i] * weight[i];
                X2 = X2 + Mathf.Pow(x[i], 2) * weight[i];
                Y2 = Y2 + Mathf.Pow(y[i], 2) * weight[i];
                YX = YX + y[i] * x[i] * weight[i];
            }
            // Determinant N*X2 - X^2; for the example it is 330 - 225 = 105. All x equal makes it
            // zero and the coefficients non-finite.
            divideThis = Mathf.Pow(N * X2 - Mathf.Pow(X, 2), -1);//divisor/determinant
            // Example: a[0] = (1650 - 1650)/105 = 0 and a[1] = (660 - 450)/105 = 2.
            a[0] = (Y * X2 - X * YX) * divideThis;                  //the estimation equations for a
            a[1] = (N * YX - Y * X) * divideThis;
            for (int q = 0; q < x.Count; q++)//this for loop tests y, a + bx against x and averages out
            //to be an yi - a + x against x.average
            {//if sigma was /not used then this was the experimentalist evaluating how much fluctuated between
            //normal yi-a+Bx and the average data 
                if (sigma.Count != 1)
                {
                    yy.Add(a[0] + a[1] * x[q]);//sigma used
                    counter = counter + ((yy[q] - y[q]) * Mathf.Pow(sigma[q], -2));
                }
                else
                {//no sigma used
                    yy.Add(a[0] + a[1] * x[q]);
                    counter = counter + (yy[q] - y[q]);
                }
            }
            //sigma is ommited so that it is a more graphical representation of how fluctulating y is over y
        }
        else
        {
            print("error sigma is not same length as x and y");
        }
        // Needs a GameObject named "Window Graph" carrying Window_Graph2.
        GameObject.Find("Window Graph").GetComponent<Window_Graph2>().fitsquareGraph(x.ToArray(), yy.ToArray(), Color.black);
    }
    List<float> data = new List<float>();
    /// <summary>
    /// Polynomial least squares with M coefficients by the normal equations. Each row is divided by
    /// its sigma, so sigma must hold one entry per point and none may be zero.
    /// </summary>
    public void quadFit(List<double> x,List<double> y,List<double> sigma, int M)
    {
        double[,] matA = new double[x.Count, M];// list and variables to be made 
        double[] yForArray = new double[y.Count];
        for (int i = 0; i < x.Count; i++)
        {
            for (int j = 1; j <= M; j++)//N = x.Comut as the fitting is dependent on the matrix made by 
            //the number of data x and columns of M (number of parameters fit to e.g a linear fit to 2 columns 
            {
                // Column j-1 holds x^(j-1); M = 2 gives the columns 1 and x.
                matA[i, j - 1] = Mathf.Pow((float)x[i], j - 1) / (float)sigma[i];
            }
        }
        for (int i2 = 0; i2 < y.Count; i2++)
        {
            yForArray[i2] = y[i2] / sigma[i2];
        }
        var A = DenseMatrix.OfArray(matA);//defining the matrices we need to calculate and the final determinant
        var AT = A.Transpose();
        // A^T*A is M x M and invertible only with at least M distinct x values.
        var ATAI = (AT * A).Inverse();
        var y2 = DenseVector.OfArray(yForArray);
        var a = (ATAI * AT * y2).ToArray();//final determinant done


        // This appends to the caller's list, so x grows by one entry on every call.
        x.Add(6);/*originally I was to use a constant like CHIlimit but I found the prevision of calc to be wrong if not == M
         * therefore it could only be calculated with an array like this or as standalone numbers*/
        float[] yM = new float[6];
        //the values for the final estimations are initialized
        float[] xM = new float[6];
        float chisquare = 0;
        //fill either the storable values / zero values
        for (int i = 0; i < 5; i++)
        {
            // Only the first five points enter chisquare, so x and y need at least five entries.
            xM[i] = (float)x[i];
            for (int j = 0; j < M; j++)
            {
                yM[i] = (float)(yM[i] + a[j] * Mathf.Pow(xM[i], j));
            }
            // Each term is the squared residual over the observed y; an observed y of zero divides
            // by zero.
            chisquare = chisquare + Mathf.Pow((float)y[i] - yM[i], 2) / (float)y[i];
        }
        float[] yLine = new float[101];//line settings called and defined
        float[] xLine = new float[101];
        for (int i = 0; i < 101; i++)//for loop used to estimate x higher to evaluate parabola of fit (looks smoother)
        {
            // 101 samples from 1 to 1 + 0.05*100 = 6.
            xLine[i] = 1 + 0.05f * i;
            for (int j = 0; j < M; j++)
            {
                yLine[i] = (float)(yLine[i] + a[j] * Mathf.Pow(xLine[i], j));
            }
        }//now estimations can be placed into a fitsquareGraph functioned script to project diagram
        GameObject.Find("Window Graph").GetComponent<Window_Graph2>().fitsquareGraph(xLine, yLine, Color.black);
        print(chisquare);//chi square only seen in console, so that it does not clutter chart
    }
}
