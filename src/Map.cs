using UnityEngine;

/// <summary>
/// A road tile: the budgets it spends, and its exit. On the prefab, outMapVec is the exit in the tile's
/// own frame for a road entering along +z: (0,1) straight on, (1,0) bending to +x, (-1,0) to -x.
/// </summary>
public class Map : MonoBehaviour
{
    public bool easy;
    public bool medium;
    public bool hard;
    public Vector2 outMapVec;

    /// <summary>
    /// Enters the tile by one of its two ends at random, turns it about y so that the road's travel
    /// lines up with inVec, and leaves outMapVec as the grid direction in which the road goes on.
    /// </summary>
    public void ChooseRotateRandom(Vector2 inVec)
    {
        bool reverse = Random.Range(0, 2) == 1;
        Vector2 travel = reverse ? -outMapVec : new Vector2(0, 1);
        Vector2 exit = reverse ? new Vector2(0, -1) : outMapVec;
        float angle = Yaw(inVec) - Yaw(travel);
        transform.eulerAngles = new Vector3(0, angle, 0);
        Vector3 turned = Quaternion.Euler(0, angle, 0) * new Vector3(exit.x, 0, exit.y);
        outMapVec = new Vector2(Mathf.Round(turned.x), Mathf.Round(turned.z));
    }

    static float Yaw(Vector2 direction)
    {
        return Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg;
    }
}
