/*
 * Smooths a list of points by sampling the Bezier curve that uses them as control points, through
 * repeated pairwise linear interpolation.
 */
using UnityEngine;
using System.Collections.Generic;

public class Curver : MonoBehaviour
{
    public static List<Vector3> MakeSmoothCurve(List<Vector3> arrayToCurve, float smoothness)
    {
        List<Vector3> points;
        List<Vector3> curvedPoints;
        int pointsLength = 0;
        int curvedLength = 0;
        if (smoothness < 1f) smoothness = 1;
        pointsLength = arrayToCurve.Count;
        // Index of the last sample. Example: 4 points with smoothness 2.4 round to 4*2-1 = 7, so
        // the loop emits 8 points with t running from 0 to 1. An empty input gives a negative list
        // capacity, which List rejects with an exception.
        curvedLength = (pointsLength * Mathf.RoundToInt(smoothness)) - 1;
        curvedPoints = new List<Vector3>(curvedLength);
        float t = 0.0f;
        for (int pointInTimeOnCurve = 0; pointInTimeOnCurve < curvedLength + 1; pointInTimeOnCurve++)
        {
            t = Mathf.InverseLerp(0, curvedLength, pointInTimeOnCurve);
            // Copied fresh for each sample because the inner loops overwrite it in place. After
            // the loops, points[0] is the curve point at t.
            points = new List<Vector3>(arrayToCurve);
            for (int j = pointsLength - 1; j > 0; j--)
            {
                for (int i = 0; i < j; i++)
                {
                    points[i] = (1 - t) * points[i] + t * points[i + 1];
                }
            }
            curvedPoints.Add(points[0]);
        }
        return (curvedPoints);
    }

}
