/*
 * Starts a DOTween position shake on the agent transform using the blackboard duration, strength
 * and vibrato. It loops forever when loop is set, and the action ends successfully at once while
 * the tween keeps playing.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Dotween{
        [Category("Dotween")]
    public class DoTweenShakePosition : ActionTask<Transform> {

        public BBParameter<float> duration;
        public BBParameter<float> strength;
        public BBParameter<int> vibrato;
        public BBParameter<bool> loop;

        protected override string OnInit()
        {
            return null;
        }

        protected override void OnExecute()
        {
            // Killing the existing tweens on the transform first stops a new shake from stacking
            // on a running one, including an endless loop.
            agent.transform.DOKill();
            if (loop.value)
            {
                agent.DOShakePosition(duration.value, strength.value, vibrato.value).SetLoops(-1);
            }
            else {
                agent.DOShakePosition(duration.value, strength.value, vibrato.value);
            }
            EndAction(true);
        }

        protected override void OnUpdate()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnPause()
        {
        }
    }
}
