/*
 * Takes the agent car out of player control: on execute it turns off canControl and turns on
 * autoBreak on RCCCarControllerV2, sets the rigidbody drag to 1, and ends successfully in the same
 * frame.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Car
{
[Category("Car")]
public class AutoStopCar : ActionTask<Transform>
{

    protected override string OnInit()
    {
        return null;
    }

    protected override void OnExecute()
    {
        agent.GetComponent<RCCCarControllerV2>().canControl = false;
        agent.GetComponent<RCCCarControllerV2>().autoBreak = true;
        agent.GetComponent<Rigidbody>().drag = 1;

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
