using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_Graph2 : MonoBehaviour
{
    /*graph window on the "Window Graph" object: squareGraph plots a set of points as coloured dots scaled to fill the
    graph area, fitsquareGraph puts a fit over them in the same scale*/
    [SerializeField]
    Text graphTitle;
    private RectTransform graphContainer;//area the dots are placed in
    private List<GameObject> dots = new List<GameObject>();
    private float xMin, xMax, yMin, yMax;//scale of the last squareGraph
    private void Awake()
    {
        graphContainer = GetComponent<RectTransform>();
    }
    public void squareGraph(float[] x, float[] y, float tau, string GraphName, Color color)
    {//tau is handed over by every caller but is not needed to draw
        foreach (GameObject dot in dots)
        {
            Destroy(dot);
        }
        dots.Clear();
        graphTitle.text = GraphName;
        xMin = x[0]; xMax = x[0]; yMin = y[0]; yMax = y[0];
        for (int i = 1; i < y.Length; i++)//only as many x as there are y are plotted
        {
            xMin = Mathf.Min(xMin, x[i]); xMax = Mathf.Max(xMax, x[i]);
            yMin = Mathf.Min(yMin, y[i]); yMax = Mathf.Max(yMax, y[i]);
        }
        fitsquareGraph(x, y, color);
    }
    public void fitsquareGraph(float[] x, float[] y, Color color)
    {//dots are added over the data in the scale of the last squareGraph, nothing is cleared
        for (int i = 0; i < y.Length; i++)
        {
            GameObject dot = new GameObject("dot", typeof(RectTransform), typeof(Image));
            dot.transform.SetParent(graphContainer);
            dot.GetComponent<Image>().color = color;
            dot.GetComponent<RectTransform>().anchoredPosition = new Vector2((x[i] - xMin) / (xMax - xMin) * graphContainer.sizeDelta.x,
                (y[i] - yMin) / (yMax - yMin) * graphContainer.sizeDelta.y);
            dots.Add(dot);
        }
    }
}
