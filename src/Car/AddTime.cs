/*
 * Each frame while running, adds the frame's delta time to the blackboard float time, or subtracts
 * it when isAdd is false, so the value tracks elapsed seconds.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace Car
{
[Category("Car")]
public class AddTime : ActionTask
{

    public BBParameter<float> time;
    public bool isAdd = true;
    protected override string OnInit()
    {
        return null;
    }

    protected override void OnUpdate()
    {
        if (isAdd)
        {
            time.value += Time.deltaTime;
        }
        else {
            time.value -= Time.deltaTime;
        }
        
    }
}
}
