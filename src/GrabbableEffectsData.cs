/*
 * Asset of sounds and particles for a grabbable object. Initialize must run first, since it
 * creates the audio source both sound methods play through; contact effects are gated by speed,
 * while destroy effects always play.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Grabbable Effects Data", menuName = "Game/Grabbable Effects Data", order = 1)]
public class GrabbableEffectsData : ScriptableObject
{
    [Header("SFX")]
    public GameObject audioSourcePrefab;
    #region SFX

    [Header("Audio")]
    public AudioClip contactAudioClip;
    public AudioClip destroyAudioClip;
    /// <summary>
    /// Set by Initialize; each object initializes its own copy of the asset, so it plays its own
    /// sounds.
    /// </summary>
    private AudioSource audioSource;


    public float minVelosityToPlay = 0.5f;

    public void Initialize(Transform transform)
    {
        audioSource = Instantiate(audioSourcePrefab, transform).GetComponent<AudioSource>();
    }

    public void PlayContactSFX(float velocity = 0)
    {
        // With no argument the speed is 0, below the default 0.5 threshold, so nothing plays.
        if (velocity < minVelosityToPlay) return;

        Play(contactAudioClip);
    }

    public void PlayDestroySFX()
    {
        Play(destroyAudioClip);
    }

    private void Play(AudioClip clip)
    {
        // Setting the clip stops whatever this source was playing, so a new sound cuts off the
        // last one.
        audioSource.clip = clip;
        audioSource.Play();
    }

    #endregion

    //-------------- VFX --------------//

    [Header("Particles")]
    public GameObject contactParticle;
    public GameObject destroyParticle;

    [Header("VFX")]
    public float destroyDelay = 3f;
    public float contactParticleThreshold = 3f;

    public void SpawnContactParticle(Collision collision, float velocity)
    {
        if (velocity <= contactParticleThreshold)
            return;

        ContactPoint[] points = collision.contacts;
        int pointsLength = points.Length;

        // At most three contact points get a particle, each facing along its surface normal and
        // destroyed after destroyDelay seconds.
        if (pointsLength > 3) pointsLength = 3;

        for (int i = 0; i < pointsLength; i++)
        {
            Vector3 pos = points[i].point;
            Quaternion rot = Quaternion.LookRotation(points[i].normal);
            GameObject go = Instantiate(contactParticle, pos, rot);
            Destroy(go, destroyDelay);
        }
    }

    public void SpawnDestroyParticle(Transform transform)
    {
        // The particle is a child of the given transform, so it follows that object.
        GameObject go = Instantiate(destroyParticle, transform);
        Destroy(go, destroyDelay);
    }
}
