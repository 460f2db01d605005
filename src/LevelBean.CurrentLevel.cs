/*
 * Holds the static current level number for the game, which starts at 1.
 */
using UnityEngine;

public partial class LevelBean
{
    public void DrawLinePath(LineRenderer lineRenderer)
    {
    }

    public static int CurrentLevel = 1;
}
