/*
 * Holds an integer x, y pair set by the constructor.
 */
using UnityEngine;

public struct TileLoc
{
    public int x;
    public int y;

    public TileLoc(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

}
