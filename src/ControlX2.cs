/*
 * Enables the x2 button in Start while the counter is zero, and InsertButtonInteractable disables
 * it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlX2 : MonoBehaviour
{
    private int _counter;
    public Button _x2Button;

    private void Start()
    {
        if (_counter == 0)
            _x2Button.interactable = true;
    }

    public void InsertButtonInteractable()
    {
        _x2Button.interactable = false;
    }
}
