// The host: plays Unity's part. It builds each scene with the real scripts and the fields the scene
// would set, runs frames (60 a second, game time) and hands typed acts to the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using NodeCanvas.Framework;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static List<ActionTask> tasks = new List<ActionTask>();

    public static void Start(string scene)
    {
        Engine.builder = Build;
        tasks.Clear();
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    // Cover, Shop and Garage are loaded empty.
    static void Build(string scene)
    {
        if (scene == "MapSelect") MapSelect();
        if (scene == "Loading") Make("Loading").AddComponent<Loading>();
        if (scene == "Level") Level();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static void MapSelect()
    {
        var card = new GameObject("Card") { prefab = true };
        SceneButton button = card.AddComponent<SceneButton>();
        button.sceneName = Make("Name", card).AddComponent<Text>();
        button.needCoin = Make("Cash", card).AddComponent<Text>();
        button.needMoney = Make("Dollars", card).AddComponent<Text>();
        button.view = Make("View", card).AddComponent<Image>();
        button.lockImage = Make("Lock", card).AddComponent<Image>();
        button.buyButton = Make("BuyCash", card);
        button.buyButton2 = Make("BuyDollars", card);
        SelectType2 pager = Make("Cards").AddComponent<SelectType2>();
        pager.template = card;
        SceneSelect select = Make("SceneSelect").AddComponent<SceneSelect>();
        select.sceneCreator = pager;
        select.info = Make("Info", select.gameObject).AddComponent<Text>();
        select.nextButton = Make("Next", select.gameObject);
    }

    static void Level()
    {
        Make("Directional light").AddComponent<Light>();
        GameObject camera = Make("Main Camera", null, 0, 5, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject carView = Make("CarView");
        carView.AddComponent<ShowCarCameraInfo>().targetPosition = new Vector3(0, 3, -6);
        carView.SetActive(false);
        SceneChanger changer = Make("SceneChanger").AddComponent<SceneChanger>();
        (changer.road, changer.cliff, changer.two, changer.ground, changer.bottom) = (new Material(), new Material(), new Material(), new Material(), new Material());

        // The road as the editor saved it: a straight tile, then a bend to +x.
        RoadMapCreator roads = Make("Roads").AddComponent<RoadMapCreator>();
        roads.maps = new[] { Tile("Straight", 0, 1, true, false, false), Tile("Bend", 1, 0, false, true, true) };
        roads.startMap = Tile("Start", 0, 1, false, false, false);
        roads.endMap = Tile("End", 0, 1, false, false, false);
        (roads.easyCount, roads.mediumCount, roads.hardCount) = (4, 3, 2);
        roads.mapsName = new List<string> { "Straight", "Bend" };
        roads.mapsPosition = new List<Vector3> { new Vector3(0, 0, 130), new Vector3(0, 0, 260) };
        roads.mapsAnlge = new List<Vector3> { Vector3.zero, Vector3.zero };
        (roads.endMapPosition, roads.endMapAngle) = (new Vector3(130, 0, 260), new Vector3(0, 270, 0));

        GameObject car = Make("Car");
        car.tag = "Player";
        car.AddComponent<Rigidbody>();
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<BoxCollider>();
        WheelCollider wheel = Make("Wheel", car, 1, 0, 1.5f).AddComponent<WheelCollider>();
        Make("WheelMesh", car).AddComponent<WheelFollow>().wheel = wheel;
        Make("Cab", car, 0, 1, 1);
        Make("Bed", car, 0, 1, -1);
        Make("GoodsPoint", car, 0, 2, -1);
        Make("StartPoint");
        Make("EndPoint", null, 0, 0, 1000);
        RoadMap2D roadMap = Make("RoadMap2D").AddComponent<RoadMap2D>();
        roadMap.car = Make("Marker", roadMap.gameObject).AddComponent<RectTransform>();

        // The station tile: its door trigger sits two levels down.
        GameObject station = Make("Station", null, 0, 0, 500);
        StationDoor door = Make("StationDoor", Make("Platform", station, 0, 0, 500), 0, 0, 500).AddComponent<StationDoor>();
        door.doors = new[] { Door("DoorLeft", station, -1), Door("DoorRight", station, 1) };
        Make("TipTrigger").AddComponent<TipTrigrt>().tip = "Tips/FirstTip";
        Make("OutSide").AddComponent<OutSideTriger>();
        Make("Referee").AddComponent<Referee>();
        GameObject stopTile = Make("StopTile", null, 0, 0, 900);
        RandomStopPosition stops = Make("Stops", stopTile, 0, 0, 900).AddComponent<RandomStopPosition>();
        stops.stopPoints = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
        {
            stops.stopPoints.Add(Make("Stop" + i, stops.gameObject, 4 * i - 8, 0, 900));
            stops.stopPoints[i - 1].SetActive(false);
        }
        Make("Sign", Make("SignTile", null, 0, 0, 300), 5, 0, 300).AddComponent<SetParent>();
        foreach (string prefab in new[] { "Box", "Crate", "Explosion" }) new GameObject(prefab) { prefab = true };
    }

    static GameObject Tile(string name, float exitX, float exitY, bool easy, bool medium, bool hard)
    {
        var tile = new GameObject(name) { prefab = true };
        Map map = tile.AddComponent<Map>();
        (map.outMapVec, map.easy, map.medium, map.hard) = (new Vector2(exitX, exitY), easy, medium, hard);
        return tile;
    }

    static UITween Door(string name, GameObject station, float side)
    {
        UITween door = Make(name, station, side, 0, 500).AddComponent<UITween>();
        door.showPosition = new Vector3(side * 3, 0, 500);
        return door;
    }

    // Active scene objects first, then hidden ones and prefabs.
    public static GameObject Find(string name) =>
        Engine.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

    // "frames N"; "X on" / "X off"; "X Method [Y]": the message (with Y's collider, as a trigger) to X
    // and up through its parents, as a button wired to its card; "X run Task field=value ..."; "X stop".
    // Each act is followed by one frame.
    public static void Act(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2) return;
        if (words[0] == "frames")
        {
            for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
            return;
        }
        GameObject target = Find(words[0]);
        if (target == null) throw new ArgumentException("no object " + words[0]);
        if (words[1] == "on" || words[1] == "off") target.SetActive(words[1] == "on");
        else if (words[1] == "run") Run(target, words[2], words.Skip(3).Select(w => w.Split('=')).ToDictionary(w => w[0], w => w[1]));
        else if (words[1] == "stop") target.GetComponent<GraphOwner>()?.StopBehaviour();
        else if (!target.activeInHierarchy) throw new ArgumentException(words[0] + " is not shown");
        else
        {
            object collider = words.Length > 2 ? Find(words[2]).GetComponent<Collider>() : null;
            for (Transform t = target.transform; t != null; t = t.parent) t.gameObject.SendMessage(words[1], collider);
        }
        Engine.Frame();
    }

    // Starts the task on the object, as a graph would, with the given parameters.
    static void Run(GameObject agent, string taskName, Dictionary<string, string> given)
    {
        Type type = typeof(Map).Assembly.GetTypes().First(t => t.Name == taskName);
        var task = (ActionTask)Activator.CreateInstance(type);
        foreach (FieldInfo field in type.GetFields().Where(f => f.DeclaringType == type))
        {
            Type parameter = field.FieldType.IsGenericType ? field.FieldType.GetGenericArguments()[0] : null;
            if (parameter != null && field.GetValue(task) == null) field.SetValue(task, Activator.CreateInstance(field.FieldType));
            if (!given.TryGetValue(field.Name, out string text)) continue;
            if (parameter == null) field.SetValue(task, Parse(text, field.FieldType));
            else field.FieldType.GetField("value").SetValue(field.GetValue(task), Parse(text, parameter));
        }
        agent.AddComponent<GraphOwner>().task = task;
        tasks.Add(task);
    }

    static object Parse(string text, Type type)
    {
        if (type == typeof(GameObject)) return Find(text);
        if (type == typeof(Transform)) return Find(text).transform;
        if (type == typeof(List<GameObject>)) return text.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(Find).ToList();
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // The scene's name, the player's cash, each shown object with what it shows, then the tasks.
    public static string Screen()
    {
        var screen = new StringBuilder($"[{Engine.scene}] cash {Main.Sington().GetUserData().money}\n");
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            int depth = 0;
            for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
            screen.Append(new string(' ', 2 * depth) + g.name + " " + g.transform.position);
            if (g.GetComponent<Text>() is Text text) screen.Append($" \"{text.text}\"");
            if (g.GetComponent<Image>() is Image image) screen.Append($" image {image.sprite?.name} {image.color}");
            if (g.GetComponent<Light>() is Light light) screen.Append($" light {light.intensity}");
            if (g.GetComponent<RectTransform>() is RectTransform rect) screen.Append($" at {rect.anchoredPosition}");
            if (g.GetComponent<SceneChanger>() is SceneChanger changer)
                screen.Append($" skin {SceneChanger.index} textures " + string.Join(" ", new[] { changer.road, changer.cliff, changer.two, changer.ground, changer.bottom }.Select(m => m.GetTexture("_MainTex")?.name)));
            screen.AppendLine();
        }
        foreach (ActionTask task in tasks)
        {
            screen.Append(task.GetType().Name + (task.isRunning ? " running" : task.success ? " succeeded" : " ended"));
            foreach (FieldInfo field in task.GetType().GetFields().Where(f => f.DeclaringType == task.GetType()))
            {
                object value = field.GetValue(task);
                value = value?.GetType().GetField("value")?.GetValue(value) ?? value;
                screen.Append($" {field.Name}={(value is ICollection items ? items.Count + " items" : value)}");
            }
            screen.AppendLine();
        }
        return screen.ToString();
    }
}

// Stands for the game's referee, which these scripts lack: it hears "OutSide" and says so.
public class Referee : MonoBehaviour
{
    public int outSide;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
    }

    void OutSide()
    {
        Debug.Log("Referee: the player is outside (" + ++outSide + ")");
    }
}
