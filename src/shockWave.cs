/*
 * When the trigger reaches the main camera, plays the explosion, silences the airplane and crowd,
 * shakes the camera and hides its own mesh.
 */
using UnityEngine;

public class shockWave : MonoBehaviour
{
    [SerializeField] private GameObject mainCam;
    [SerializeField] private SoundEffects soundEffects;

    private void Start()
    {
        soundEffects.Play_CrowdTalking_SFX(0);
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject == mainCam)
        {
            soundEffects.Play_Explosion_SFX(1);

            soundEffects.Play_Airplane_SFX(0);
            soundEffects.Play_CrowdTalking_SFX(0);


            mainCam.GetComponent<Animator>().Play("CamShockWaveShakeAnimation");

            // StartAttack enables this renderer again for the next round.
            GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
