/*
 * Describes one ball's motion. It keeps the chosen skin in PlayerPrefs, plus a list of waypoints,
 * a start position and a speed, all scaled by a factor that depends on the screen. The constructor
 * works out vectorRate from the main camera and the screen aspect. addPosition and addRang scale
 * every point by that factor as they store it, and keep startPosition on the first waypoint.
 * getRotation reads only the first two waypoints, so at least two must be added before it is
 * called.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class BallBean
{
    public static void SaveSkin(int skinID)
    {
        PlayerPrefs.SetInt("SkinID", skinID);
    }

    /// <summary>
    /// Falls back to skin 1 when no value is stored, or when the stored value is zero or negative.
    /// </summary>
    public static int GetSkin()
    {
        if (PlayerPrefs.GetInt("SkinID", 1) <= 0)
        {
            return 1;
        }
        return PlayerPrefs.GetInt("SkinID", 1);
    }

    public enum BallType {TypeStraight,TypeCircle };
    private bool isAuto = false;
    private int ballShow = 0;
    protected List<Vector3> listPosition;
    protected Vector3 startPosition;
    public BallType ballType ;
    private bool isLoadPath = true;
    private float speed = 5;
    protected float vectorRate=1.0f;
    public BallBean() {
        // orthographicSize*2*width/height is the visible world width, and dividing it by 9 makes 9
        // path units span the screen width. Example: size 5 on a 1080x1920 screen gives
        // 10*0.5625/9 = 0.625.
        vectorRate =  UnityEngine.Camera.main.orthographicSize *2* Screen.width*1.0f/Screen.height/9.0f;
        speed = vectorRate * speed;
        listPosition = new List<Vector3>();

    }

    /// <summary>
    /// Returns the heading of the first segment in degrees, counterclockwise from +x, in the range
    /// (-180, 180]. Near-vertical segments give 90 or -90, and near-horizontal segments give 0 or
    /// 180.
    /// </summary>
    public float getRotation()
    {
        float angle = 0.0f;
        float x = listPosition[1].x - listPosition[0].x;
        float y = listPosition[1].y - listPosition[0].y;
        if (Math.Abs(x) < 0.001)
        {
            if (y > 0)
            {
                angle = 90.0f;
            }
            else {
                angle = -90.0f;
            }
        }
        else if (Math.Abs(y) < 0.0001)
        {
            if (x > 0)
            {
                angle = 0.0f;
            }
            else
            {
                angle = 180.0f;
            }

        }
        else {
             // Atan of the absolute values gives an angle between 0 and 90, which the branches
             // below move into the right quadrant. Example: x=-1, y=-1 gives 45, which becomes
             // -135.
             angle = Mathf.Atan(Math.Abs(y) / Math.Abs(x));
             angle = angle / Mathf.PI * 180.0f;
            if (x < 0 && y < 0)
            {
                angle = angle - 180.0f;
            }
            else if (x > 0 && y < 0)
            {
                angle = 0.0f - angle;
            }
            else if (x < 0 && y > 0)
            {
                angle = 180.0f - angle;
            }

        }
      
        return angle;
    }

    public void addPosition(Vector3 v) {
        listPosition.Add(v* vectorRate);
        startPosition = listPosition[0];
    }

    /// <summary>
    /// Appends the four corners of a rectangle centred on the origin, with half-sizes x and y,
    /// starting at (x, y). For positive x and y, isCW gives the order (x,y), (x,-y), (-x,-y),
    /// (-x,y); otherwise the path runs the other way round.
    /// </summary>
    public void addRang(float x,float y ,bool isCW) {
        if (isCW)
        {
            addPosition(new Vector3(x, y, 0));
            addPosition(new Vector3(x, -y, 0));
            addPosition(new Vector3(-x, -y, 0));
            addPosition(new Vector3(-x, y, 0));
        }
        else
        {
            addPosition(new Vector3(x, y, 0));
            addPosition(new Vector3(-x, y, 0));
            addPosition(new Vector3(-x, -y, 0));
            addPosition(new Vector3(x, -y, 0));
        }
        startPosition = listPosition[0];
    }

    public bool IsLoadPath { get => isLoadPath; set => isLoadPath = value; }
    public bool IsAuto { get => isAuto; set => isAuto = value; }
    public float Speed { get => speed; set => speed = value; }
    public Vector3 StartPosition { get => startPosition; set => startPosition = value; }
    public List<Vector3> ListPosition { get => listPosition; set => listPosition = value; }
    public int BallShow { get => ballShow; set => ballShow = value; }
}
