/*
 * Sets the Text to the Russian string when the system language is Russian and to the other string
 * for any other language, rechecking on every enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextInstallLanguich : MonoBehaviour
{

    private SystemLanguage _sl;
    private Text _text;
    public string _russianLang;
    public string _englandLang;

    private void Awake()
    {
        _text = GetComponent<Text>();
    }

    private void OnEnable()
    {
        _sl = Application.systemLanguage;

        if (_sl == SystemLanguage.Russian)
        {
            _text.text = _russianLang;
        }
        else
        {
            _text.text = _englandLang;
        }
    }

}
