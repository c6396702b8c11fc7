/*
 * Wraps six scene audio sources; each Play_ method plays its source when index is 1, stops it when
 * index is 0, and ignores other values. The explosion and shocked-crowd sounds get a random pitch,
 * and crowd talk a random start time, on every call, stops included.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour
{
    [Header("SFX")]
    [SerializeField] private AudioSource Airplane_SFX;
    [SerializeField] private AudioSource Explosion_SFX;
    [SerializeField] private AudioSource CrowdTalking_SFX;
    [SerializeField] private AudioSource CrowdScreaming_SFX;
    [SerializeField] private AudioSource CrowdShocked_SFX;
    [SerializeField] private AudioSource Flame_SFX;

    public void Play_Airplane_SFX(int index)
    {
        if(index == 1)
        {
            Airplane_SFX.Play();
        }

        if (index == 0)
        {
            Airplane_SFX.Stop();
        }
    }

    public void Play_Explosion_SFX(int index)
    {
        // Pitch is drawn from 0.65 to 0.9, so each blast sounds lower and different.
        Explosion_SFX.pitch = Random.Range(0.65f, 0.9f);

        if (index == 1)
        {
            Explosion_SFX.Play();
        }

        if (index == 0)
        {
            Explosion_SFX.Stop();
        }
    }

    public void Play_CrowdTalking_SFX(int index)
    {
        // Int Random.Range excludes 300, so playback starts between 0 and 299 seconds into the
        // clip.
        CrowdTalking_SFX.time = Random.Range(0, 300);

        if (index == 1)
        {
            CrowdTalking_SFX.Play();
        }

        if (index == 0)
        {
            CrowdTalking_SFX.Stop();
        }
    }

    public void Play_CrowdScreaming_SFX(int index)
    {
        if (index == 1)
        {
            CrowdScreaming_SFX.Play();
        }

        if (index == 0)
        {
            CrowdScreaming_SFX.Stop();
        }
    }

    public void Play_CrowdShocked_SFX(int index)
    {
        // Pitch varies from 0.9 to 1.15 around normal.
        CrowdShocked_SFX.pitch = Random.Range(0.9f, 1.15f);

        if (index == 1)
        {
            CrowdShocked_SFX.Play();
        }

        if (index == 0)
        {
            CrowdShocked_SFX.Stop();
        }
    }

    public void Play_Flame_SFX(int index)
    {
        if (index == 1)
        {
            Flame_SFX.Play();
        }

        if (index == 0)
        {
            Flame_SFX.Stop();
        }
    }

}
