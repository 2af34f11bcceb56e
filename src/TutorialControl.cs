/*
 * Shows tutorial steps one at a time by index and can hide them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialControl : MonoBehaviour
{
    public GameObject[] _allSteps;
    public bool deleteAll;

    private void Awake()
    {
        // When set, this wipes all PlayerPrefs at startup, including the stored unlock states that
        // other scripts read.
        if(deleteAll)
        PlayerPrefs.DeleteAll();
    }

    public void ProgressTutorial(int _indexStep)
    {
        // An index outside the array hides every step.
        for (int i = 0; i < _allSteps.Length; i++)
        {
            if(_indexStep == i)
            {
                _allSteps[i].SetActive(true);
            }
            else
            {
                _allSteps[i].SetActive(false);
            }
        }
    }

    public void InterimRemoveSteps()
    {
        foreach (GameObject _go in _allSteps)
        {
            _go.SetActive(false);
        }
    }

}
