using UnityEngine;
using DG.Tweening;

/// <summary>
/// Moves its object to its shown position.
/// </summary>
public class UITween : MonoBehaviour
{
    public Vector3 showPosition;
    public float time = 0.5f;

    public void Show()
    {
        transform.DOMove(showPosition, time);
    }
}
