/*
 * Each instance takes its name from SuperScrollListExample3.GetRandomString(8) when created.
 */
using UnityEngine;

public class SuperScrollListExample3Data
    
{
    public string name = SuperScrollListExample3.GetRandomString(8);
}
