/*
 * Flies one airplane toward its target each physics step once isReady is set, and on hitting that
 * target breaks it into burning parts that are thrown outward. GameHandler sets target, isReady
 * and the tuning fields. Start must collect the child Transforms before any collision, because
 * SeparatePlaneParts indexes that array. isCollapsed, set on impact, stops FixedUpdate from using
 * the Rigidbody after it is destroyed. A huge airplane also moves and shows the shared shock-wave
 * object and plays the shocked-crowd sound.
 */
using Unity.VisualScripting;
using UnityEngine;

public class AirplaneFly : MonoBehaviour
{
    [Header("REFERENCES")]
    [SerializeField] public GameObject target;
    [SerializeField] private GameObject explosion_VFX;
    [SerializeField] private GameObject plane;
    [SerializeField] private GameObject flame_PS;
    [SerializeField] private GameObject smoke_PS;
    [SerializeField] private Material burnt_MAT;
    [SerializeField] private AudioClip falme_SFX;
    [SerializeField] public GameObject shockWave_EFCT;
    [SerializeField] private GameObject mainCam;
    [SerializeField] public GameObject contrailEffects;
    [SerializeField] public SoundEffects soundEffects;

    [Header("MOVEMENT")]
    [SerializeField] private bool isHuge;
    public float speed;
    public float rotateSpeed;
    public float force;
    public bool isReady;

    private Transform[] planeParts;
    private Rigidbody rb;

    private int planePartsCount;

    private bool isCollapsed;

    void Start()
    {
        GetPlaneObjects();
        rb = GetComponent<Rigidbody>();
    }

    public void LaunchAirplanes()
    {
        contrailEffects.SetActive(true);
    }

    public void RestartAirplanes()
    {
        contrailEffects.SetActive(false);
    }

    void GetPlaneObjects()
    {
        // planePartsCount counts the plane object plus all its descendants, while planeParts lists
        // this object plus all its descendants; SeparatePlaneParts uses the count as its last
        // index into planeParts.
        planePartsCount = plane.GetComponentsInChildren<Transform>().Length;

        planeParts = GetComponentsInChildren<Transform>();
    }

    void FixedUpdate()
    {
        if(!isCollapsed && isReady)
        {
            // Speed is scaled by the time step: speed 10 with a 0.02 s step gives 0.2 units per
            // second along the nose.
            rb.velocity = transform.forward * speed * Time.deltaTime;

            RotateTowardsTarget();
        }
    }

    void RotateTowardsTarget()
    {
        Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - transform.position);

        // Turns at most rotateSpeed times the step in degrees each step, so 0.5 with a 0.02 s step
        // turns 0.01 degrees.
        rb.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetRotation, rotateSpeed * Time.deltaTime));
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject == target)
        {
            // Set first so FixedUpdate stops writing to the Rigidbody destroyed below.
            isCollapsed = true;

            explosion_VFX.SetActive(true);

            rb.useGravity = true;

            Destroy(rb);
            Destroy(gameObject.GetComponent<BoxCollider>());

            
            SeparatePlaneParts();

            if (isHuge)
            {
                // The shared shock wave is moved to the impact point before it is shown.
                shockWave_EFCT.transform.position = gameObject.transform.position;
                shockWave_EFCT.SetActive(true);

               soundEffects.Play_CrowdShocked_SFX(1);
            }

        }
    }

    void SeparatePlaneParts()
    {
        // Index 0 is this object's own Transform, because GetComponentsInChildren lists the root
        // first.
        planeParts[0] = null;

        planeParts[1] = null;

        // The looping flame sound plays from the part at index planePartsCount - 1 as fully 3D
        // audio.
        var flameSound = planeParts[planePartsCount - 1].AddComponent<AudioSource>();
        flameSound.clip = falme_SFX;

        planeParts[planePartsCount - 1].GetComponent<AudioSource>().Play();
        planeParts[planePartsCount - 1].GetComponent<AudioSource>().spatialBlend = 1;
        planeParts[planePartsCount - 1].GetComponent<AudioSource>().loop = true;

        // Each part from index 2 up to planePartsCount inclusive gets fire, smoke, a Rigidbody and
        // a collider.
        for (int i = 2; i <= planePartsCount; i++)
        {
            GameObject fire = Instantiate(flame_PS);
            GameObject smoke = Instantiate(smoke_PS);

            fire.transform.parent = planeParts[i];
            smoke.transform.parent = planeParts[i];

            // The last four indices get larger effects: with planePartsCount 10, parts 7 to 10 get
            // fire at scale 5 and smoke at scale 3.
            if (i >= planePartsCount - 3 && i <= planePartsCount)
            {
                fire.transform.localScale = new Vector3(5f, 5f, 5f);
                smoke.transform.localScale = new Vector3(3f, 3f, 3f);
            }
            else
            {
                fire.transform.localScale = Vector3.one;
                smoke.transform.localScale = Vector3.one;
            }

            fire.transform.position = planeParts[i].position;
            smoke.transform.position = planeParts[i].position;

            fire.transform.rotation = Quaternion.identity;
            smoke.transform.rotation = Quaternion.identity;

            planeParts[i].AddComponent<Rigidbody>();
            planeParts[i].AddComponent<BoxCollider>();

            planeParts[i].GetComponent<Rigidbody>().collisionDetectionMode = CollisionDetectionMode.Continuous;
            planeParts[i].GetComponent<Rigidbody>().drag = 0.6f;
            planeParts[i].GetComponent<Rigidbody>().angularDrag = 0.1f;
            planeParts[i].GetComponent<Rigidbody>().useGravity = true;

            // A Unity object tests true when it exists, so only parts that have a material are
            // repainted as burnt.
            if (planeParts[i].GetComponent<MeshRenderer>().material)
            {
                planeParts[i].GetComponent<MeshRenderer>().material = burnt_MAT;
            }

            // Pushes each part away from the airplane's centre with strength force, over a 50-unit
            // radius.
            planeParts[i].GetComponent<Rigidbody>().AddExplosionForce(force, transform.position, 50f);

        }

    }

}
