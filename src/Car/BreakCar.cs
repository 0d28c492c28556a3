/*
 * Breaks the car into pieces: on execute it spawns expoEffect at the agent's position, then clones
 * each object in bodyList at that object's own pose, gives each clone a Rigidbody and BoxCollider,
 * launches it upward with spin, and ends successfully in the same frame.
 */
using UnityEngine;
using System.Collections.Generic;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Car
{
[Category("Car")]
public class BreakCar : ActionTask<Transform>
{
    public BBParameter<List<GameObject>> bodyList;
    public BBParameter<GameObject> expoEffect;

    protected override string OnInit()
    {
        return null;
    }

    protected override void OnExecute()
    {
        CreatBreakBody();
        EndAction(true);
    }

    public void CreatBreakBody()
    {
        
        MonoBehaviour.Instantiate(expoEffect.value, agent.position, Quaternion.Euler(0, 0, 0));
        
        for (int i = 0; i < bodyList.value.Count; i++)
        {
            GameObject temp = bodyList.value[i];
            GameObject now = MonoBehaviour.Instantiate(temp, temp.transform.position, temp.transform.rotation) as GameObject;
            now.AddComponent<Rigidbody>();
            now.AddComponent<BoxCollider>();
            // Random.Range(0, 0) returns 0, so the impulse is purely vertical, and the int
            // overload gives 20 to 29 because its upper bound is exclusive.
            now.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(0, 0), Random.Range(20, 30), Random.Range(0, 0)), ForceMode.Impulse);
            // Raised so the torque impulse of 50 to 99 per axis is not held back by a lower spin
            // cap.
            now.GetComponent<Rigidbody>().maxAngularVelocity = 100;
            now.GetComponent<Rigidbody>().drag = 0.6f;
            now.GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(50, 100), Random.Range(50, 100), Random.Range(50, 100)), ForceMode.Impulse);

        }

        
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
