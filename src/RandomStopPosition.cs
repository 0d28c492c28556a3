/*
 * On Awake, keeps one randomly chosen stop point, moves it under the parent of this object's root
 * and activates it, then destroys all the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomStopPosition : MonoBehaviour {
    public List<GameObject> stopPoints;
	// Use this for initialization
	void Awake () {
        
        int index=Random.Range(0,stopPoints.Count);
        GameObject nowPoint=stopPoints[index];
        nowPoint.transform.parent = transform.root.parent;    
        nowPoint.SetActive(true);
        stopPoints.RemoveAt(index);
        for (int i = 0; i < stopPoints.Count; i++) {
            Object.Destroy(stopPoints[i]);
        }
	}
	
}
