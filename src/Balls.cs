using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Шарик очков (дизайн, технологии, баги): проигрывает свой клип и показывает "+1", "+2" или "-1".
/// </summary>
public class Balls : MonoBehaviour
{
    public Text BallTE;

    public void PlayAnim()
    {
        GetComponent<Animator>().SetTrigger("Play");
    }

    public void SetText(string value)
    {
        BallTE.text = value;
    }

    /// <summary>
    /// Длина клипа шарика (TexnolBall, DisainBall или BagBall); 0, если такого клипа нет.
    /// </summary>
    public float GetAnimLength(string name)
    {
        foreach (AnimationClip clip in GetComponent<Animator>().runtimeAnimatorController.animationClips)
        {
            if (clip.name == name)
            {
                return clip.length;
            }
        }
        return 0;
    }
}
