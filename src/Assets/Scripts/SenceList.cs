/*
 * Plain data holder with three public integer limits and no logic.
 */
using UnityEngine;

public class SenceData
{
    public int MaxLost;
    public int MaxTime;
    public int MaxChong;
}
