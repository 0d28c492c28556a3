// Stand-in for Realistic Car Controller: the controller's fields that the car tasks set.
public class RCCCarControllerV2 : UnityEngine.MonoBehaviour
{
    public bool canControl = true, autoBreak;
    public float motorInput, maxspeed;
}
