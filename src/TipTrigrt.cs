/*
 * On trigger entry during level 1, spawns the Resources prefab named by tip and destroys itself,
 * so it fires only once.
 */
using UnityEngine;

public class TipTrigrt : MonoBehaviour {

    public string tip;

    // Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other) {
        if (Main.Sington().GetUserData().nowlevel==1)
        {
            Instantiate(Resources.Load(tip));
            Destroy(this.gameObject);
        }
    }
}
