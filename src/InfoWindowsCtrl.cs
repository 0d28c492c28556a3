using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A Yes/No window: Yes closes it and sends the method to the target, No only closes it.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public GameObject target;
    public string method;

    public static void AddInfo(GameObject target, string text, string method)
    {
        GameObject window = new GameObject("InfoWindow");
        window.AddComponent<Text>().text = text;
        InfoWindowsCtrl ctrl = window.AddComponent<InfoWindowsCtrl>();
        ctrl.target = target;
        ctrl.method = method;
    }

    public void OnYes()
    {
        Destroy(gameObject);
        target.SendMessage(method);
    }

    public void OnNo()
    {
        Destroy(gameObject);
    }
}
