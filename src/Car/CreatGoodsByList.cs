/*
 * Spawns goodslist entries one at a time at creatPoint, timsDelay seconds apart, and appends each
 * spawned object to saveList; the action ends successfully once the last entry is spawned.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System.Collections.Generic;

namespace Car
{
[Category("Car")]
public class CreatGoodsByList : ActionTask<Transform>
{

    public BBParameter<Transform> creatPoint;
    public BBParameter<List<GameObject>> goodslist;
    public BBParameter<List<GameObject>> saveList;
    public BBParameter<float> timsDelay = 2;
    public BBParameter<float> nowTime = 0;
    public BBParameter<int> nowIndex = 0;
    protected override string OnInit()
    {
        return null;
    }
    protected override void OnExecute()
    {
    }
    protected override void OnUpdate()
    {
        // With nowTime starting at 0, the first entry spawns on the first update; neither nowTime
        // nor nowIndex is reset on execute, so their stored values decide where spawning resumes.
        nowTime.value -= Time.deltaTime;
        if (nowTime.value <= 0)
        {
            GameObject temp = GameObject.Instantiate(goodslist.value[nowIndex.value]) as GameObject;
            temp.transform.position = creatPoint.value.transform.position;
            saveList.value.Add(temp);
            nowTime.value = timsDelay.value;
            nowIndex.value++;

            if (nowIndex.value >= goodslist.value.Count)
            {
                EndAction(true);
            }
        }
    }

    protected override void OnStop()
    {
    }

    protected override void OnPause()
    {
    }
}
}
