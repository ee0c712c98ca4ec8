/*
 * Supplies spawn positions from two grids of points laid out around this object. One grid is
 * handed out in random order and the other in fixed order. SetupGrid builds each grid lazily on
 * its first request, using the transform position at that moment. Each call consumes one point,
 * and an emptied grid is rebuilt, so every point is used once per pass. OnDrawGizmos repeats the
 * same layout to preview one grid in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShapePositionManager : MonoBehaviour
{
    public int RowsSequence;
    public int ColumnsSequence;

    public int RowsRandom;
    public int ColumnsRandom;

    public bool showSequenceGrid = true;
    public bool showRandomGrid = false;
    public float StartOffsetXSequence = 0;
    public float StartOffsetXRandom = 0;

    public float TileSizeXSequence = 1;
    public float TileSizeYSequence = 1;

    public float TileSizeXRandom = 1;
    public float TileSizeYRandom = 1;

    private List<Vector3> myRandomGrid;
    private List<Vector3> mySequenceGrid;

    /// <summary>
    /// Builds the point list one horizontal line at a time, stepping upward: Rows counts points per
    /// line and Columns counts lines. Example: Rows 3, Columns 2, tile size 1, offset 1 and origin
    /// (0,0) give (-1,0),(0,0),(1,0),(-1,1),(0,1),(1,1).
    /// </summary>
    private List<Vector3> SetupGrid(bool isRandom)
    {
        int RRows = 0;
        int RColumns = 0;

        float RTileSizeX = 0;
        float RTileSizeY = 0;

        float ROffsetX = 0;

        if (isRandom)
        {
            RRows = RowsRandom;
            RColumns = ColumnsRandom;

            RTileSizeX = TileSizeXRandom;
            RTileSizeY = TileSizeYRandom;

            ROffsetX = StartOffsetXRandom;
        }
        else
        {
            RRows = RowsSequence;
            RColumns = ColumnsSequence;

            RTileSizeX = TileSizeXSequence;
            RTileSizeY = TileSizeYSequence;

            ROffsetX = StartOffsetXSequence;
        }

        List<Vector3> RList = new List<Vector3>(RRows * RColumns);

        Vector3 RPosition = transform.position;

        RPosition.x -= ROffsetX;

        for (int i = 0; i < RColumns; i++)
        {
            for (int j = 0; j < RRows; j++)
            {
                RList.Add(RPosition);
                RPosition.x += RTileSizeX;
            }
            RPosition.y += RTileSizeY;
            RPosition.x = transform.position.x;
            RPosition.x -= ROffsetX;
        }

        return RList;
    }

    /// <summary>
    /// Draws without replacement, because the chosen point is removed, so no point repeats until
    /// the grid is rebuilt. Rows and Columns for the random grid must both be positive, since a
    /// rebuilt empty list leaves nothing at index 0.
    /// </summary>
    public Vector3 GetRandomPosition()
    {
        if (myRandomGrid == null)
        {
            myRandomGrid = SetupGrid(true);
        }

        if (myRandomGrid.Count == 0)
        {
            myRandomGrid = SetupGrid(true);
        }

        int RIndex = UnityEngine.Random.Range(0, myRandomGrid.Count);
        Vector3 RNewPos = myRandomGrid[RIndex];
        myRandomGrid.RemoveAt(RIndex);

        return RNewPos;
    }

    /// <summary>
    /// Hands out points in build order, starting at the bottom-left one, and starts over from that
    /// first point after the last one is taken.
    /// </summary>
    public Vector3 GetSequencePosition()
    {
        if (mySequenceGrid == null)
        {
            mySequenceGrid = SetupGrid(false);
        }

        if (mySequenceGrid.Count == 0)
        {
            mySequenceGrid = SetupGrid(false);
        }

        Vector3 pos = mySequenceGrid[0];
        mySequenceGrid.RemoveAt(0);
        return pos;
    }

    void OnDrawGizmos()
    {
        int RRows = 0;
        int RColumns = 0;

        float RTileSizeX = 0;
        float RTileSizeY = 0;

        float ROffsetX = 0;

        bool RShowGrid = false;

        // When both flags are set, only the random grid is drawn.
        if (showRandomGrid == true)
        {
            RRows = RowsRandom;
            RColumns = ColumnsRandom;

            RTileSizeX = TileSizeXRandom;
            RTileSizeY = TileSizeYRandom;

            ROffsetX = StartOffsetXRandom;

            RShowGrid = true;
        }
        else if (showSequenceGrid == true)
        {
            RRows = RowsSequence;
            RColumns = ColumnsSequence;

            RTileSizeX = TileSizeXSequence;
            RTileSizeY = TileSizeYSequence;

            ROffsetX = StartOffsetXSequence;

            RShowGrid = true;
        }

        if (RShowGrid)
        {
            Vector3 RPosition = transform.position;

            RPosition.x -= ROffsetX;

            for (int i = 0; i < RColumns; i++)
            {
                for (int j = 0; j < RRows; j++)
                {
                    Gizmos.DrawSphere(RPosition, 0.32f);
                    RPosition.x += RTileSizeX;
                }
                RPosition.y += RTileSizeY;
                RPosition.x = transform.position.x;
                RPosition.x -= ROffsetX;
            }
        }
    }
}
