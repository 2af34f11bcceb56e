/*
 * Sets the attached Text once in Start: the Russian string when the system language is Russian,
 * the English string otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localizations : MonoBehaviour
{
    private SystemLanguage _sl;
    private Text _text;
    public string _rus;
    public string _eng;

    private void Start()
    {
        _text = GetComponent<Text>();
        _sl = Application.systemLanguage;
        if(_sl == SystemLanguage.Russian)
        {
            _text.text = _rus;
        }
        else
        {
            _text.text = _eng;
        }
    }
}
