// Stand-in for the Audio Toolkit (ClockStone): no sound; the played names and the category volumes are recorded for the host.
using System.Collections.Generic;

public class AudioObject
{
    public string audioID;
    public float volume = 1;

    // As Unity tests a component: true when there is one.
    public static implicit operator bool(AudioObject o)
    {
        return (object)o != null;
    }
}

public static class AudioController
{
    public static List<string> played = new List<string>();
    // The objects Play returned, in the same order.
    public static List<AudioObject> playedObjects = new List<AudioObject>();
    public static Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

    public static AudioObject Play(string audioID)
    {
        AudioObject o = new AudioObject();
        o.audioID = audioID;
        played.Add(audioID);
        playedObjects.Add(o);
        return o;
    }

    public static void SetCategoryVolume(string category, float volume)
    {
        categoryVolumes[category] = volume;
    }

    // 1 for a category never set.
    public static float GetCategoryVolume(string category)
    {
        float volume;
        if (categoryVolumes.TryGetValue(category, out volume))
            return volume;
        return 1;
    }
}
