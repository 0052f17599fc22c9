/*
 * Asset of footstep clip sets keyed by tag, plus per-gait speed, volume and length values;
 * GetClipsByTag picks the clip set for a tag.
 */
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu(fileName = "FootSteps Data", menuName = "Game/Player/Foot Steps Data", order = 1)]
public class FootStepsData : ScriptableObject
{
    public FootSteps[] footSteps;
    public FootStepsWalkSpeed walkSpeed;
    public FootStepsAudioVolume audioVolume;
    public FootStepsAudioLength audioLength;

    public AudioClip[] GetClipsByTag(string tag)
    {
        // The first entry whose tag matches wins; if none matches, entry zero is read, so the
        // array needs at least one entry.
        foreach (var sound in footSteps)
            if (sound.tag == tag) return sound.sounds;

        // Return first clips if tag not found
        return footSteps[0].sounds;
    }
}

[System.Serializable]
public class FootSteps
{
    public string tag;
    public AudioClip[] sounds;
}

[System.Serializable]
public class FootStepsWalkSpeed
{
    public float minCrouch;
    public float minWalk;
    public float minRun;
}

[System.Serializable]
public class FootStepsAudioVolume
{
    public float crouch;
    public float walk;
    public float run;
}

[System.Serializable]
public class FootStepsAudioLength
{
    public float crouch;
    public float walk;
    public float run;
}
