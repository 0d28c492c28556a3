/*
 * Moves a UI marker along x to show the player's progress between StartPoint and EndPoint; the
 * lookup of those objects waits 0.5 s.
 */
using UnityEngine;

public class RoadMap2D : MonoBehaviour {
    public RectTransform car;

    private float start;

    private float end;

    private Transform player;

    private bool isInit = false;
	// Use this for initialization
	void Start () {
        Invoke("Init", 0.5f);
	}

     void Init()
    {
         isInit = true;
         player = GameObject.FindGameObjectWithTag("Player").transform.root;
         start = GameObject.Find("StartPoint").transform.position.z;
         end = GameObject.Find("EndPoint").transform.position.z;
    }
	// Update is called once per frame
	void Update () {
        if (isInit)
        {
            // Maps z progress onto 0 to 500. Example: start 0, end 1000 and the player at 250 give
            // 125.
            float pos = (player.position.z-start) / (end - start)*500;
            car.anchoredPosition = new Vector2(pos, car.anchoredPosition.y);
        }
	}
}
