using UnityEngine;

public class SetParent : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Init();
	}

    void Init() {
        // Detaches from the prefab root so this object survives when the root is destroyed.
        transform.parent = transform.root.parent;
    }

}
