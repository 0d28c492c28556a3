/*
 * Reparents to its grandparent on Awake; any trigger entry shows the first two doors.
 */
using UnityEngine;

public class StationDoor : MonoBehaviour {
    public UITween[] doors;
	// Use this for initialization
	void Awake () {
        transform.parent = transform.parent.parent;
	}
	

    void OnTriggerEnter(Collider other) {
        doors[0].Show();
        doors[1].Show();
    }
}
