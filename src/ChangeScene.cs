using UnityEngine;

/// <summary>
/// Loads a scene once the change time has passed.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    string scene;

    public static void StartChange(string scene, float time)
    {
        ChangeScene change = new GameObject("ChangeScene").AddComponent<ChangeScene>();
        change.scene = scene;
        change.Invoke("Change", time);
    }

    void Change()
    {
        Application.LoadLevel(scene);
    }
}
