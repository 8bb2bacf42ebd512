/*
 * Holds a row and column pair for a grid position.
 */
using UnityEngine;

public class BlockIndex 
{
    public int row;
    public int col;
}
