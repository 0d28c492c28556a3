/*
 * Builds a track of map tiles laid on a grid. The CreatMap context command generates a random
 * layout by spending the easy, medium and hard budgets. It adds a start tile at the origin and an
 * end tile past the last one, and records each tile's prefab name, position and angle. On Start,
 * when autoCreat is set, CreatLevel replays that record instead of generating again.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadMapCreator : MonoBehaviour {

    public bool autoCreat = true;

    /// <summary>
    /// Grid coordinates of each randomly placed tile, in placement order.
    /// </summary>
    public List<Vector2> mapIndex = new List<Vector2>();

    /// <summary>
    /// Instances from the last CreatMap run, with the start tile at index 0 and the end tile last
    /// once generation finishes.
    /// </summary>
    public List<Map> loadmap = new List<Map>();

    public GameObject[] maps;

    /// <summary>
    /// Grid cell of the most recently placed tile; its world x and z are this value times 130.
    /// </summary>
    public Vector2 nowVec = Vector2.zero;

    public int roadNumber = 10;

    public int easyCount;

    public int mediumCount;

    public int hardCount;

    /// <summary>
    /// Working copies of the budgets, spent down during one generation run.
    /// </summary>
    private int easyCountSave;

    private int mediumCountSave;

    private int hardCountSave;

    public GameObject startMap;

    public GameObject endMap;

    public int nowIndex = 0;


    /// <summary>
    /// Parallel lists: entry i of mapsName, mapsPosition and mapsAnlge describe the same tile, and
    /// CreatLevel reads them by that shared index.
    /// </summary>
    public List<string> mapsName;

    public List<Vector3> mapsPosition;

    public List<Vector3> mapsAnlge;


    public Vector3 startMapPosition;

    public Vector3 endMapPosition;

    public Vector3 startMapAngle;

    public Vector3 endMapAngle;

    public float BestTime;
    public List<GameObject> itemList;
	// Use this for initialization
	void Start () {
        if (autoCreat)
        {
            CreatLevel();  
        }
    }

    public void CreatLevel() {

        // Each recorded name is checked against every prefab in maps; names with no match are
        // skipped, and every prefab sharing a matching name is spawned.
        for (int i = 0; i < mapsName.Count; i++)
        {
            for (int j = 0; j < maps.Length; j++)
            {
                if (mapsName[i] == maps[j].name)
                {
                    GameObject temp = (GameObject)Instantiate(maps[j], mapsPosition[i], Quaternion.Euler(mapsAnlge[i]));
                    temp.transform.parent = transform;
                }
            }
        }
        GameObject start = (GameObject)Instantiate(startMap, startMapPosition, Quaternion.Euler(startMapAngle));
        GameObject end = (GameObject)Instantiate(endMap, endMapPosition, Quaternion.Euler(endMapAngle));
        start.transform.parent = transform;
        end.transform.parent = transform;
    }

    [ContextMenu("CreatMap")]
    void CrearWorld() {

        Clear();
        easyCountSave = easyCount;
        mediumCountSave = mediumCount;
        hardCountSave = hardCount;

        // CreatOne only lowers a budget that is above zero, so the budgets never go negative and
        // this loop ends through maxTries after 1000 calls. A drawn tile whose budget is spent
        // places nothing, while a tile flagged for no difficulty places every time.
        int maxTries = 1000;

        while (easyCountSave >= 0&&mediumCountSave>=0&&hardCountSave>=0)
        {
            CreatOne();
            maxTries--;
            if (maxTries <= 0) {
                break;
            }
        }
        Map temp = ((GameObject)Instantiate(startMap, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0))).GetComponent<Map>();
        // Inserting at 0 keeps the start tile first, so when no tile was placed the end tile is
        // positioned from the start tile's outMapVec.
        loadmap.Insert(0,temp);
        temp.transform.parent = transform;
        startMapPosition = temp.transform.position;
        startMapAngle = temp.transform.eulerAngles;

        nowVec = nowVec + loadmap[loadmap.Count - 1].outMapVec;
        temp = (Instantiate(endMap, new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0)) as GameObject).GetComponent<Map>();
        // The end tile is turned according to the last tile's exit direction. Example: outMapVec
        // (1, 0) gives 270 degrees. Because the checks run in order, a y value overrides an x
        // value when both are set.
        if (loadmap[loadmap.Count - 1].outMapVec.x == 1)
        {
            temp.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.x == -1) {
            temp.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == 1)
        {
            temp.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == -1) {
            temp.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        loadmap.Add(temp);
        temp.transform.parent = transform;
        endMapPosition = temp.transform.position;
        endMapAngle = temp.transform.eulerAngles;

        // Example: 12 placed tiles give a BestTime of 156.
        BestTime = mapsName.Count * 13;
    }

    void Clear() {
        nowIndex = 0;
        nowVec = Vector3.zero;
        for (int i = 0; i < loadmap.Count; i++)
        {
            if (loadmap[i] != null)
            {
                // DestroyImmediate also works in edit mode, where Destroy is not allowed; entries
                // whose objects were already destroyed compare equal to null and are skipped.
                DestroyImmediate(loadmap[i].gameObject);
            }
        }
        mapIndex.Clear();
        loadmap.Clear();

        mapsName.Clear();
        mapsPosition.Clear();
        mapsAnlge.Clear();
    }

    void CreatOne() {
        // The int overload excludes the upper bound, so index can pick every prefab in maps.
        int index = Random.Range(0, maps.Length);
        Map currentMap = maps[index].GetComponent<Map>();
        // A tile flagged for several difficulties spends from each budget in turn; a later refusal
        // gives the earlier counts back.
        if (currentMap.easy) {
            if (easyCountSave > 0)
            {
                easyCountSave -= 1;
            }
            else {
                return;
            }
        }
        if (currentMap.medium)
        {
            if (mediumCountSave > 0)
            {
                mediumCountSave -= 1;
            }
            else
            {
                if (currentMap.easy) easyCountSave += 1;
                return;
            }
        }
        if (currentMap.hard)
        {
            if (hardCountSave > 0)
            {
                hardCountSave -= 1;
            }
            else
            {
                if (currentMap.easy) easyCountSave += 1;
                if (currentMap.medium) mediumCountSave += 1;
                return;
            }
        }

        Vector2 nextVec;
        if (nowIndex == 0)
        {
            // The first tile has no predecessor in loadmap, so it steps one cell straight ahead
            // from the origin and lands at world (0, 0, 130).
            nextVec = new Vector2(0,1);
        }
        else {
            nextVec = loadmap[loadmap.Count - 1].outMapVec;
        }
        nowVec = nowVec + nextVec;

        // Example: nowVec (1, 2) places the tile at world (130, 0, 260).
        Map temp = ((GameObject)Instantiate(maps[index], new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0) )).GetComponent<Map>();
        temp.gameObject.name = maps[index].name;
        // ChooseRotateRandom runs before the angle is recorded below, so any rotation it applies
        // is captured in mapsAnlge.
        temp.ChooseRotateRandom(nextVec);
        temp.transform.parent = this.transform;
        loadmap.Add(temp);

        mapIndex.Add(nowVec);

        mapsName.Add(temp.gameObject.name);
        mapsPosition.Add(temp.transform.position);
        mapsAnlge.Add(temp.transform.eulerAngles);

        nowIndex++;
    }




}
