/*
 * Drives one stage slider: moving it sets the _Cutoff of a mesh's second material to the slider
 * value, and reaching 1.0 hands control back to SharControl and hides the slider.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Slider_1_Control : MonoBehaviour
{

    private Slider _slider;
    public MeshRenderer _meshForSendValue;
    public SharControl _sc;
    public GameObject _tutorial;

    private void OnEnable()
    {
        _slider = GetComponent<Slider>();
        // The value is reset on each enable, so a slider shown again in a new round starts from
        // the beginning.
        _slider.value = 0f;
    }


    public void SendValue()
    {
        if (_tutorial.activeInHierarchy)
        {
            _tutorial.SetActive(false);
        }

        _meshForSendValue.materials[1].SetFloat("_Cutoff", _slider.value);
        if (_slider.value >= 1.0f)
        {
            // Deactivating right after the call ends input on this slider for the stage.
            // SendValue2 and SendValue3 differ only in which SharControl stage they trigger.
            _sc.SendCycle_1_1();
            gameObject.SetActive(false);
        }
    }
    public void SendValue2()
    {
        if (_tutorial.activeInHierarchy)
        {
            _tutorial.SetActive(false);
        }

        _meshForSendValue.materials[1].SetFloat("_Cutoff", _slider.value);
        if (_slider.value >= 1.0f)
        {
            _sc.SendCycle_2_1();
            gameObject.SetActive(false);
        }
    }
    public void SendValue3()
    {
        if (_tutorial.activeInHierarchy)
        {
            _tutorial.SetActive(false);
        }

        _meshForSendValue.materials[1].SetFloat("_Cutoff", _slider.value);
        if (_slider.value >= 1.0f)
        {
            _sc.SendCycle_3_1();
            gameObject.SetActive(false);
        }
    }
}
