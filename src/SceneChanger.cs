/*
 * Restyles the level for the current scene. On Awake it resets the static loadIndex and sets the
 * textures of five shared materials and the directional light's intensity from the current scene's
 * GDESceneDataData. It then stores that scene's itemSkin in the static index.
 */
using UnityEngine;
using GameDataEditor;


public class SceneChanger : MonoBehaviour {

    public Material road;
    public Material cliff;
    public Material two;
    public Material ground;
    public Material bottom;
    static public int index=0;
    static public int loadIndex;
	// Use this for initialization
	void Awake () {
        loadIndex = 0;
        FreashScene();
        GDESceneDataData backMap;
        Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowScene, out backMap);
        index = backMap.itemSkin;
	}

    public void FreashScene() {
        GDESceneDataData nowsence;
        Main.Sington().GetGameDate().TryGetCustom(Main.Sington().GetUserData().nowScene, out nowsence);
        // Textures are loaded by Resources path, and because these are material assets, every
        // renderer sharing them changes too.
        road.SetTexture("_MainTex", (Texture)Resources.Load(nowsence.roadTexture));
        cliff.SetTexture("_MainTex", (Texture)Resources.Load(nowsence.cliffTexture));
        two.SetTexture("_MainTex", (Texture)Resources.Load(nowsence.twoTexture));
        ground.SetTexture("_MainTex", (Texture)Resources.Load(nowsence.groundTexture));
        bottom.SetTexture("_MainTex", (Texture)Resources.Load(nowsence.bottomTexture));
        GameObject.Find("Directional light").GetComponent<Light>().intensity = nowsence.light;
    }
}
