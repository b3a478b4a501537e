// Stand-in for 2D Toolkit (tk2d): the sprite animator, playing a clip by name.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string CurrentClipName;
    public bool Playing;

    public void Play(string clip)
    {
        CurrentClipName = clip;
        Playing = true;
    }
}
