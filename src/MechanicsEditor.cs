/*
 * Holds two sets of tuning values, one per airplane. UI sliders write them through the callback
 * methods, and GameHandler.SetAirplaneValues later reads them. Each callback stores its slider
 * value and shows it in the matching text label. Start seeds the defaults: speed 10, turn rate
 * 0.5, force 100, position 0, and rotation 90 for the first airplane and -90 for the second.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MechanicsEditor : MonoBehaviour
{
    /// <summary>
    /// First set, applied to the XL clone by GameHandler.
    /// </summary>
    [Header("Values_1")]
    public float speed_val_1;
    public float rotationSpeed_val_1;
    public float force_val_1;
    public float position_val_1;
    public float rotation_val_1;

    /// <summary>
    /// Second set, applied to the S clone.
    /// </summary>
    [Header("Values_2")]
    public float speed_val_2;
    public float rotationSpeed_val_2;
    public float force_val_2;
    public float position_val_2;
    public float rotation_val_2;

    [Header("TextMeshPro_1")]
    [SerializeField] private TextMeshProUGUI speed_TM_1;
    [SerializeField] private TextMeshProUGUI rotationSpeed_TM_1;
    [SerializeField] private TextMeshProUGUI force_TM_1;
    [SerializeField] private TextMeshProUGUI position_TM_1;
    [SerializeField] private TextMeshProUGUI rotation_TM_1;

    [Header("TextMeshPro_2")]
    [SerializeField] private TextMeshProUGUI speed_TM_2;
    [SerializeField] private TextMeshProUGUI rotationSpeed_TM_2;
    [SerializeField] private TextMeshProUGUI force_TM_2;
    [SerializeField] private TextMeshProUGUI position_TM_2;
    [SerializeField] private TextMeshProUGUI rotation_TM_2;

    /// <summary>
    /// These defaults only set the fields; the labels change only when a callback runs.
    /// </summary>
    public void Start()
    {
        speed_val_1 = 10f;
        speed_val_2 = 10f;

        rotationSpeed_val_1 = 0.5f;
        rotationSpeed_val_2 = 0.5f;

        force_val_1 = 100f;
        force_val_2 = 100f;

        position_val_1 = 0f;
        position_val_2 = 0f;

        rotation_val_1 = 90f;
        rotation_val_2 = -90f;
    }

    public void SpeedSlider_1(float speedSlider_1)
    {
        speed_val_1 = speedSlider_1;
        // The format "#,##0" rounds to a whole number with thousands separators.
        speed_TM_1.text = speed_val_1.ToString("#,##0");
    }

    public void RotationSpeedSlider_1(float rotationSpeedSlider_1)
    {
        rotationSpeed_val_1 = rotationSpeedSlider_1;
        // Turn rate keeps up to two decimals, so 0.5 shows as "0.5" and 1234.567 as "1,234.57".
        rotationSpeed_TM_1.text = rotationSpeed_val_1.ToString("#,##0.##");
    }

    public void ForceSlider_1(float forceSlider_1)
    {
        force_val_1 = forceSlider_1;
        force_TM_1.text = force_val_1.ToString("#,##0");
    }

    public void PositionSlider_1(float positionSlider_1)
    {
        position_val_1 = positionSlider_1;
        position_TM_1.text = position_val_1.ToString("#,##0");
    }

    public void RotationSlider_1(float rotationSlider_1)
    {
        rotation_val_1 = rotationSlider_1;
        rotation_TM_1.text = rotation_val_1.ToString("#,##0");
    }

    public void SpeedSlider_2(float speedSlider_2)
    {
        speed_val_2 = speedSlider_2;
        speed_TM_2.text = speed_val_2.ToString("#,##0");
    }

    public void RotationSpeedSlider_2(float rotationSpeedSlider_2)
    {
        rotationSpeed_val_2 = rotationSpeedSlider_2;
        // Uses the same two-decimal format as the first airplane's turn-rate label.
        rotationSpeed_TM_2.text = rotationSpeed_val_2.ToString("#,##0.##");
    }

    public void ForceSlider_2(float forceSlider_2)
    {
        force_val_2 = forceSlider_2;
        force_TM_2.text = force_val_2.ToString("#,##0");
    }

    public void PositionSlider_2(float positionSlider_2)
    {
        position_val_2 = positionSlider_2;
        position_TM_2.text = position_val_2.ToString("#,##0");
    }

    public void RotationSlider_2(float rotationSlider_2)
    {
        rotation_val_2 = rotationSlider_2;
        rotation_TM_2.text = rotation_val_2.ToString("#,##0");
    }
}
