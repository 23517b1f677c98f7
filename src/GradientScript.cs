/*
 * Colors the first four vertices of this object's mesh with a randomly chosen top and bottom pair,
 * top on vertices 0 and 3 and bottom on 1 and 2, or sets all four to white.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GradientScript : MonoBehaviour
{
    public List<Color> topColors;
    public List<Color> bottomColors;

    void Start()
    {
      
    }

    void Update()
    {
      
    }



    public void reColor()
    {

        // One index reads both lists, so bottomColors needs at least as many entries as topColors.
        int col = UnityEngine.Random.Range(0, topColors.Count);
        Debug.Log("Colored") ;
        Debug.Log("colora red :" + topColors[col].r);

        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Color[] colors = new Color[mesh.vertices.Length];
        colors[0] = topColors[col];
        colors[1] = bottomColors[col];
        colors[2] = bottomColors[col];
        colors[3] = topColors[col];
        mesh.colors = colors; 

    }

    public void clearColor()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Color[] colors = new Color[mesh.vertices.Length];
        colors[0] = Color.white;
        colors[1] = Color.white;
        colors[2] = Color.white;
        colors[3] = Color.white;
        mesh.colors = colors;
    }
}
