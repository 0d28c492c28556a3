namespace GameDataEditor
{
/// <summary>
/// One SceneData record; the data dictionary holds one instance a key, so an unlock made on it
/// lasts.
/// </summary>
public class GDESceneDataData
{
    public string Key;
    public string sceneShowName;
    public string info;
    public string viewImage;
    public int money;
    public float usd;
    public string paykey;
    public bool isunlcok;
    public int itemSkin;
    public string roadTexture;
    public string cliffTexture;
    public string twoTexture;
    public string groundTexture;
    public string bottomTexture;
    public float light;
}
}
