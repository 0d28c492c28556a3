// Stand-in for Master Audio (a sound device): PlaySound logs the sound's name.
namespace DarkTonic.MasterAudio
{
public class MasterAudio
{
    public static void PlaySound(string sType) => UnityEngine.Debug.Log("Sound: " + sType);
}
}
