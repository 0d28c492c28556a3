// Stand-in for DOTween (DG.Tweening): position tweens, kept as components on their target, that advance
// with the frames. Not DOTween's code.
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
public class Tweener : MonoBehaviour
{
    System.Func<float, Vector3> at;
    float duration, elapsed;
    int loops = 1;

    // -1 loops forever.
    public Tweener SetLoops(int loops)
    {
        this.loops = loops;
        return this;
    }

    internal static Tweener Start(Transform target, float duration, System.Func<float, Vector3> at)
    {
        Tweener tween = target.gameObject.AddComponent<Tweener>();
        tween.duration = duration;
        tween.at = at;
        return tween;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= duration && loops > 0 && --loops == 0)
        {
            transform.position = at(1);
            Destroy(this);
            return;
        }
        if (elapsed >= duration) elapsed -= duration;
        transform.position = at(elapsed / duration);
    }
}

public static class ShortcutExtensions
{
    public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
    {
        Vector3 from = target.position;
        return Tweener.Start(target, duration, p => Vector3.Lerp(from, endValue, p));
    }

    // A new random offset within strength vibrato times a second; back at the start when done.
    public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato)
    {
        Vector3 start = target.position, offset = Vector3.zero;
        int shake = -1;
        return Tweener.Start(target, duration, p =>
        {
            if (p >= 1) return start;
            if ((int)(p * duration * vibrato) != shake)
            {
                shake = (int)(p * duration * vibrato);
                offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized * Random.Range(0, strength);
            }
            return start + offset;
        });
    }

    public static void DOKill(this Component target)
    {
        target.gameObject.components.OfType<Tweener>().ToList().ForEach(Object.Destroy);
    }
}
}
