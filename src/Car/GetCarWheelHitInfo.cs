/*
 * Does no work: on execute it ends at once with success, so in a graph it is a step that always
 * passes.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Car
{
[Category("Car")]
public class GetCarWheelHitInfo : ActionTask
{
    protected override string OnInit()
    {
        return null;
    }

    protected override void OnExecute()
    {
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
