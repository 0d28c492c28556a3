/*
 * Steers the car in the air and during boosts. Each frame OnUpdate feeds angleInputDir to the
 * controller's motorInput, burns gas in proportion to it, keeps only the x angular velocity and
 * eases speed down toward maxSpeed. OnFixedUpdate is hooked into MonoManager while the action runs
 * and unhooked on stop. It applies the boost force and a speed cap, swaps the controller's
 * maxspeed, and adds pitch torque. The action never ends itself.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Car
{
[Category("Car")]
public class FixRotation : ActionTask<Transform>
{
    public BBParameter<float> oldSpeed;
    public BBParameter<float> boostSpeed;
    public BBParameter<float> boostForce;
    public BBParameter<float> rotateForce;
    public BBParameter<float> inputDir;
    public BBParameter<float> angleInputDir;
    public BBParameter<float> maxAngleSpeed;
    public BBParameter<float> gas;
    public bool useRotate;
    public BBParameter<bool> boost;
    public bool useRotateEx;
    public BBParameter<float> maxSpeed;
    public BBParameter<float> airTime;

    private Rigidbody rigibody;

    protected override void OnExecute()
    {
        rigibody = agent.GetComponent<Rigidbody>();
        ParadoxNotion.Services.MonoManager.current.onFixedUpdate += OnFixedUpdate;
    }

    protected override void OnStop()
    {
        ParadoxNotion.Services.MonoManager.current.onFixedUpdate -= OnFixedUpdate;
    }
    protected override void OnUpdate()
    {
        agent.GetComponent<RCCCarControllerV2>().motorInput = angleInputDir.value;
        // Example: input -0.5 over a 0.02 s frame removes 0.01 gas, because only the size of the
        // input counts.
        gas.value -= Mathf.Abs(angleInputDir.value) * Time.deltaTime;

        // Zeroing the y and z angular velocity leaves the body free to rotate only about its x
        // axis.
        rigibody.angularVelocity = new Vector3(rigibody.angularVelocity.x, 0, 0);
        if (rigibody.velocity.magnitude > maxSpeed.value)
        {
            // Lerp moves only a deltaTime fraction of the way each frame, so extra speed decays
            // over several frames instead of being clipped at once.
            rigibody.velocity = Vector3.Lerp(rigibody.velocity, rigibody.velocity.normalized * maxSpeed.value, 1 * Time.deltaTime);
        }
    }

    void OnFixedUpdate()
    {
        if (boost.value)
        {
            // The force is along world forward, not the agent's forward, and is applied only while
            // boost is true.
            rigibody.AddForce(Vector3.forward * boostForce.value, ForceMode.Force);
            agent.GetComponent<RCCCarControllerV2>().maxspeed = boostSpeed.value;
            // Example: with boostSpeed 90, any speed above 30 is set back to exactly 30 along the
            // current direction of travel.
            if (rigibody.velocity.magnitude * 3 > boostSpeed.value)
            {
                rigibody.velocity = rigibody.velocity.normalized * boostSpeed.value * 0.33333f;
            }
        }
        else
        {
            agent.GetComponent<RCCCarControllerV2>().maxspeed = oldSpeed.value;
        }

        // Pitch torque starts only after airTime passes 0.1, and the x spin is then clamped to a
        // magnitude of 1.
        if (useRotate && airTime.value > 0.1f)
        {
            rigibody.maxAngularVelocity = 3;
            rigibody.AddTorque(rotateForce.value * angleInputDir.value

                 * agent.right, ForceMode.Force);
            if (Mathf.Abs(rigibody.angularVelocity.x) > 1)
            {
                rigibody.angularVelocity = new Vector3(Mathf.Sign(rigibody.angularVelocity.x) * 1, 0, 0);
            }
        }

        if (useRotateEx)
        {
            // When the input opposes the current pitch direction, angular velocity is eased toward
            // zero; inside FixedUpdate, Time.deltaTime returns the fixed timestep.
            if (rigibody.angularVelocity.x < 0 && angleInputDir.value > 0)
            {
                rigibody.angularVelocity = Vector3.Lerp(rigibody.angularVelocity, Vector3.zero, 5 * Time.deltaTime);
            }
            if (rigibody.angularVelocity.x > 0 && angleInputDir.value < 0)
            {
                rigibody.angularVelocity = Vector3.Lerp(rigibody.angularVelocity, Vector3.zero, 5 * Time.deltaTime);
            }
        }


    }
    protected override string OnInit()
    {
        return null;
    }
}
}
