/*
 * Shows one object of a list at a time, stepping forward or back with wrap-around.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitcherControl : MonoBehaviour
{
    public GameObject[] _allObjects;

    public int _counterSwitch;
    public GameObject _leftButton;
    public GameObject _rightButton;

    private void OnEnable()
    {
        // This only turns the current object on; the others keep whatever state they had.
        _allObjects[_counterSwitch].SetActive(true);
    }

    public void IncrementButton()
    {
        _counterSwitch++;              
        // The counter wraps past the end: with three objects, 2 becomes 3 and then 0.
        if(_counterSwitch == _allObjects.Length)
        {
            _counterSwitch = 0;
        }

        for (int i = 0; i < _allObjects.Length; i++)
        {
            if (i == _counterSwitch)
            {
                _allObjects[i].SetActive(true);
            }
            else
            {
                _allObjects[i].SetActive(false);
            }
        }        
    }

    public void DecrementButton()
    {
        _counterSwitch--;
        // The counter wraps below zero: with three objects, 0 becomes -1 and then 2.
        if(_counterSwitch < 0)
        {
            _counterSwitch = _allObjects.Length - 1;
        }

        for (int i = 0; i < _allObjects.Length; i++)
        {
            if (i == _counterSwitch)
            {
                _allObjects[i].SetActive(true);
            }
            else
            {
                _allObjects[i].SetActive(false);
            }
        }
    }

}
