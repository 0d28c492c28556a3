/*
 * Pushes the agent forward every physics step for as long as the action runs: OnExecute hooks
 * OnFixedUpdate into MonoManager's fixed-update event and OnStop unhooks it, and the action never
 * ends itself.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Car
{
[Category("Car")]
public class BoostCar : ActionTask<Transform>
{
    public BBParameter<float> force;


    private Rigidbody rigibody;
    protected override string OnInit()
    {
        return null;
    }

    protected override void OnExecute()
    {
        rigibody=agent.GetComponent<Rigidbody>();
        ParadoxNotion.Services.MonoManager.current.onFixedUpdate += OnFixedUpdate;
    }

    protected override void OnUpdate()
    {

    }

    void OnFixedUpdate() {
        // Acceleration mode ignores the body's mass, and the direction follows the agent's current
        // forward.
        rigibody.AddForce(agent.forward*force.value,ForceMode.Acceleration);
    }

    protected override void OnStop()
    {
        ParadoxNotion.Services.MonoManager.current.onFixedUpdate -= OnFixedUpdate;
    }

    protected override void OnPause()
    {
    }
}
}
