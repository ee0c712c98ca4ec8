/*
 * Fills a block of the level with random shapes at the start, one per grid point, and previews the
 * same points in the editor. StageWinCondition.Init calls Init on each object named ShapeGrid,
 * ShapeGrid1 and so on.
 */
using UnityEngine;

public class ShapesOnLevelStart : MonoBehaviour
{
    public int Rows;
    public int Columns;

    public float StartOffsetX;

    public bool ShowGizmo = true;

    public float TileSizeX = 1;
    public float TileSizeY = 1;

    void Awake()
    {

    }

    /// <summary>
    /// Rows counts shapes per horizontal line and Columns counts lines. The lines step downward
    /// from the start, unlike the upward grids in ShapePositionManager.
    /// </summary>
    public void Init()
    {
        Vector3 RPosition = transform.position;

        RPosition.x -= StartOffsetX;

        for (int i = 0; i < Columns; i++)
        {
            for (int j = 0; j < Rows; j++)
            {
                AddShapeToLevel(RPosition);
                RPosition.x += TileSizeX;
            }
            RPosition.y -= TileSizeY;
            RPosition.x = transform.position.x;
            RPosition.x -= StartOffsetX;
        }
    }

    private void AddShapeToLevel(Vector3 aPosition)
    {
        // Requests shape index 0 to 3 and places the shape with no rotation.
        GameObject RObj = MainSingleton.GetInstance().ShapeManager.GetShape(Random.Range(0, 4));
        RObj.transform.position = aPosition;
        RObj.transform.rotation = Quaternion.identity;
    }

    void OnDrawGizmos()
    {
        if (ShowGizmo == true)
        {
            Vector3 RPosition = transform.position;

            RPosition.x -= StartOffsetX;

            for (int i = 0; i < Columns; i++)
            {
                for (int j = 0; j < Rows; j++)
                {
                    Gizmos.DrawIcon(RPosition, "skull.tif", true);
                    RPosition.x += TileSizeX;
                }
                RPosition.y -= TileSizeY;
                RPosition.x = transform.position.x;
                RPosition.x -= StartOffsetX;
            }
        }
    }
}
