using UnityEngine;
using System.Collections.Generic;

public class CircleBallBean : BallBean
{
    private float r;
    private Vector3 center;
    private float startangle;
    /// <summary>
    /// r and the centre are in layout units and get scaled; angle is in degrees and stored in
    /// radians.
    /// </summary>
    public CircleBallBean( float r, Vector3 vectorCenter, float angle)
    {
        vectorCenter.x *= vectorRate;
        vectorCenter.y *= vectorRate;
        r = r* vectorRate;
        ballType = BallType.TypeCircle;
        this.Center = vectorCenter;
        this.Startangle = angle/180*Mathf.PI;

        this.R = r;
        this.startPosition = new Vector3(Mathf.Cos(Startangle) * r + vectorCenter.x, Mathf.Sin(Startangle) * r + vectorCenter.y);
        // Used as degrees per frame by RotateAround, so it is not scaled by vectorRate.
        this.Speed = 2;
        listPosition = new List<Vector3>();
        listPosition.Add(startPosition);
        // A second point 0.02 rad further on lets getRotation return the tangent direction.
        listPosition.Add(new Vector3(Mathf.Cos(startangle+0.02f) * R + Center.x, Mathf.Sin(startangle + 0.02f ) * R + Center.y, 0));
         
    }
   

    public Vector3 Center { get => center; set => center = value; }
    public float R { get => r; set => r = value; }
    public float Startangle { get => startangle; set => startangle = value; }


}
