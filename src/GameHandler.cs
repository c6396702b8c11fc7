/*
 * Drives the duel between two airplane clones, XL and S, from UI buttons and sliders. Start caches
 * the slider children, spawns the first pair from the templates and removes the menu airplanes.
 * CreateAirplane clones the templates. SetAirplaneValues copies MechanicsEditor values onto the
 * clones. StartAttack points each clone at the other and sets isReady, so AirplaneFly starts
 * flying them. StartAttack also writes the clones' position and rotation back into the templates,
 * so the next pair spawns where the last one started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameHandler : MonoBehaviour
{
    [Header("Sliders")]
    [SerializeField] private GameObject sliders_obj_1;
    [SerializeField] private GameObject sliders_obj_2;

    [SerializeField] private Transform[] sliders_trs_1;
    [SerializeField] private Transform[] sliders_trs_2;


    [Header("Instances")]
    [SerializeField] private GameObject airplaneXL, airplaneS, shockWave_EFCT;

    [SerializeField] private MechanicsEditor mechanicsEditor;
    [SerializeField] private SoundEffects soundEffects;

    [Header("FromMenu")]
    [SerializeField] private GameObject Airplane_Menu_1;
    [SerializeField] private GameObject Airplane_Menu_2;

    public GameObject createdAirplaneXL;
    public GameObject createdAirplaneS;

    private void Start()
    {
        GetSliders();

        Cursor.lockState = CursorLockMode.Confined;

        soundEffects.Play_CrowdTalking_SFX(1);

        // createdAirplaneXL is public, so a pair may already be assigned, in which case nothing is
        // spawned.
        if(createdAirplaneXL == null)
        {
            CreateAirplane();
        }

        Destroy(Airplane_Menu_1);
        Destroy(Airplane_Menu_2);

        // The shock-wave object stays hidden until a huge airplane's impact activates it.
        shockWave_EFCT.SetActive(false);
    }

    public void RestartGame()
    {
        // Reloads the scene at build index 0, which discards all clones and state.
        SceneManager.LoadScene(0);
    }

    void GetSliders()
    {
        // Both arrays are filled in one loop sized by the first container, so the second must have
        // at least as many children; the same index pairs the two airplanes' sliders.
        sliders_trs_1 = new Transform[sliders_obj_1.transform.childCount];
        sliders_trs_2 = new Transform[sliders_obj_2.transform.childCount];

        for (int i = 0; i < sliders_obj_1.transform.childCount; i++)
        {
            sliders_trs_1[i] = sliders_obj_1.transform.GetChild(i);
            sliders_trs_2[i] = sliders_obj_2.transform.GetChild(i);
        }
    }

    public void SetRandomValues()
    {
        for (int i = 0; i < sliders_trs_1.Length; i++)
        {
            // Slider bounds are truncated to int, and Random.Range with int arguments excludes its
            // maximum, so bounds 0 and 100 give values from 0 to 99.
            int min1 = (int)sliders_trs_1[i].GetComponent<Slider>().minValue;
            int max1 = (int)sliders_trs_1[i].GetComponent<Slider>().maxValue;

            int min2 = (int)sliders_trs_2[i].GetComponent<Slider>().minValue;
            int max2 = (int)sliders_trs_2[i].GetComponent<Slider>().maxValue;

            sliders_trs_1[i].GetComponent<Slider>().value = Random.Range(min1, max1);
            sliders_trs_2[i].GetComponent<Slider>().value = Random.Range(min2, max2);
        }
    }

    public void SetResetValues()
    {
        // value carries over between iterations: indices 0 and 1 get 0, index 2 gets 100, index 3
        // gets 0, and index 4 and any later index get 90.
        int value = 0;

        for (int i = 0; i < sliders_trs_1.Length; i++)
        {
            if (i == 2)
            {
                value = 100;
            }

            if (i == 3)
            {
                value = 0;
            }

            if (i == 4)
            {
                value = 90;
            }

            sliders_trs_1[i].GetComponent<Slider>().value = value;
            sliders_trs_2[i].GetComponent<Slider>().value = value;

            // Wherever value is 90, the second set of sliders gets -90 instead.
            if (value == 90)
            {
                sliders_trs_2[i].GetComponent<Slider>().value = -90;
            }
        }

    }

    public void OpenLink(string link)
    {
        Application.OpenURL(link);
    }

    public void CreateAirplane()
    {
        // An existing pair is frozen by clearing isReady but is not destroyed; the fields below
        // are then pointed at the new clones.
        if (createdAirplaneXL != null && createdAirplaneS != null)
        {
            createdAirplaneXL.GetComponent<AirplaneFly>().isReady = false;
            createdAirplaneS.GetComponent<AirplaneFly>().isReady = false;
        }

        createdAirplaneXL = Instantiate(airplaneXL);
        createdAirplaneS = Instantiate(airplaneS);

        // Clones start at the templates' positions, which StartAttack updates.
        createdAirplaneXL.transform.position = airplaneXL.transform.position;
        createdAirplaneS.transform.position = airplaneS.transform.position;

        // Activated explicitly so the clones are live even when the templates are kept inactive.
        createdAirplaneXL.SetActive(true);
        createdAirplaneS.SetActive(true);

        soundEffects.Play_CrowdTalking_SFX(1);
    }

    public void DestroyAirplane()
    {
        // Does nothing unless both clones exist.
        if(createdAirplaneXL != null && createdAirplaneS != null)
        {
            Destroy(createdAirplaneXL);
            Destroy(createdAirplaneS);

            shockWave_EFCT.SetActive(false);

            soundEffects.Play_Airplane_SFX(0);
        }
    }

    public void StartAttack()
    {
        if (createdAirplaneXL == null || createdAirplaneS == null)
        {
            return;
        }

        // Each clone targets the other, so a collision between the two triggers AirplaneFly's
        // break-up.
        createdAirplaneXL.GetComponent<AirplaneFly>().target = createdAirplaneS;
        createdAirplaneS.GetComponent<AirplaneFly>().target = createdAirplaneXL;

        createdAirplaneXL.GetComponent<AirplaneFly>().isReady = true;
        createdAirplaneS.GetComponent<AirplaneFly>().isReady = true;

        // Shows the shock-wave mesh again, which shockWave hides once it reaches the camera.
        shockWave_EFCT.GetComponent<MeshRenderer>().enabled = true;

        createdAirplaneXL.GetComponent<AirplaneFly>().contrailEffects.SetActive(true);
        createdAirplaneS.GetComponent<AirplaneFly>().contrailEffects.SetActive(true);

        airplaneXL.transform.position = createdAirplaneXL.transform.position;
        airplaneS.transform.position = createdAirplaneS.transform.position;

        airplaneXL.transform.localRotation = createdAirplaneXL.transform.localRotation;
        airplaneS.transform.localRotation = createdAirplaneS.transform.localRotation;

        soundEffects.Play_Airplane_SFX(1);
        soundEffects.Play_CrowdTalking_SFX(1);
    }

    public void SetAirplaneValues(int index)
    {
        if (createdAirplaneXL == null || createdAirplaneS == null)
        {
            return;
        }

        // Index 0 sets the XL clone's Z position and Y angle from the first MechanicsEditor set,
        // and index 1 does the same for the S clone from the second set. Index 2 copies speed,
        // turn rate and force to both clones. Any other index changes nothing.
        if(index == 0)
        {
            createdAirplaneXL.transform.position = new Vector3
                (
                createdAirplaneXL.transform.position.x, 
                createdAirplaneXL.transform.position.y, 
                mechanicsEditor.position_val_1
                );

            createdAirplaneXL.transform.rotation = Quaternion.Euler
                (
                createdAirplaneXL.transform.rotation.x, 
                mechanicsEditor.rotation_val_1, 
                createdAirplaneXL.transform.rotation.z
                );
        }

        if (index == 1)
        {
            createdAirplaneS.transform.position = new Vector3
                (
                createdAirplaneS.transform.position.x,
                createdAirplaneS.transform.position.y, 
                mechanicsEditor.position_val_2
                );

            createdAirplaneS.transform.rotation = Quaternion.Euler
                (
                createdAirplaneS.transform.rotation.x, 
                mechanicsEditor.rotation_val_2, 
                createdAirplaneS.transform.rotation.z
                );
        }

        if(index == 2)
        {
            createdAirplaneXL.GetComponent<AirplaneFly>().speed = mechanicsEditor.speed_val_1;
            createdAirplaneXL.GetComponent<AirplaneFly>().rotateSpeed = mechanicsEditor.rotationSpeed_val_1;
            createdAirplaneXL.GetComponent<AirplaneFly>().force = mechanicsEditor.force_val_1;

            createdAirplaneS.GetComponent<AirplaneFly>().speed = mechanicsEditor.speed_val_2;
            createdAirplaneS.GetComponent<AirplaneFly>().rotateSpeed = mechanicsEditor.rotationSpeed_val_2;
            createdAirplaneS.GetComponent<AirplaneFly>().force = mechanicsEditor.force_val_2;
        }
    }


}
