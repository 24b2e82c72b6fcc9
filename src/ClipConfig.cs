/*
 * Builds, once in the static constructor, 64 points on a circle of radius 0.5 centred at (0.5,
 * 0.5), so they outline a circle inside the unit square.
 */
using System.Collections.Generic;
using UnityEngine;
public class ClipConfig
{
    private const int CIRCLE_ACCURACY = 64 ;
    public static readonly Vector2[] CIRCLE_CLIP_NODES;
    static ClipConfig()
    {
        List<Vector2> nodes = new List<Vector2>();
        for (int i = 0; i < CIRCLE_ACCURACY; i++)
        {

            // The 64 steps are 5.625 degrees each,
            // starting at the top and running clockwise.
            float angle = Mathf.Deg2Rad * i * 360 / ClipConfig.CIRCLE_ACCURACY;
            // Sin on x and Cos on y put step 0 at (0.5, 1) and step 16 at (1, 0.5).
            Vector2 node = new Vector2(0.5f + Mathf.Sin(angle) * 0.5f, 0.5f + Mathf.Cos(angle) * 0.5f);
            nodes.Add(node);
        }
        CIRCLE_CLIP_NODES =  nodes.ToArray();
    }
}
