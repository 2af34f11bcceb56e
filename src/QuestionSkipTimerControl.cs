/*
 * Counts down from 10:00 once per second and shows minutes and seconds. At 0:00 it resets the
 * rotate counter through GameManager, disables itself, restarts the SharControl object by toggling
 * it off and on, and hides the send panel. It starts on every enable while _firstStartdAfterClosed
 * is true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class QuestionSkipTimerControl : MonoBehaviour
{
    private Coroutine _timerToNewRotateCycleShar;
    int _minutes;
    int _seconds;
    private GameManager _gm;
    public Text _minutesUi;
    public Text _secondsUi;
    public SharControl _sc; 
    public GameObject _costilForSendTimePanel;

    public bool _firstStartdAfterClosed = true;

    private void Awake()
    {

    }

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        if (_firstStartdAfterClosed)
        {
            StartTimer();
        }
    }

    public void StartTimer ()
    {
        // Stopping first keeps only one countdown running when StartTimer is called again.
        StopAllCoroutines();
        StartCoroutine(TimerToNewRotateCycleShar());
    }

    IEnumerator TimerToNewRotateCycleShar ()
    {
        _minutes = 10;// минуты
        _seconds = 0;// секунды
        _minutesUi.text = _minutes.ToString();
        _secondsUi.text = _seconds.ToString();

        while (true)
        {
            yield return new WaitForSeconds(1);
            // The first tick from 10:00 gives -1, which wraps to 59 with minutes 9, so 9:59 is
            // shown; 0:00 comes after 600 ticks.
            _seconds -= 1;
            _secondsUi.text = _seconds.ToString();

            if (_seconds < 0)
            {
                _seconds = 59;
                _secondsUi.text = _seconds.ToString();

                _minutes -= 1;
                _minutesUi.text = _minutes.ToString();
            }
            if (_minutes == 0 && _seconds == 0)
            {
                _gm.ResetCounterRotate();
                // Disabling this object stops the coroutine only at its next yield, so the
                // following lines still run before break.
                gameObject.SetActive(false);
                // Switching off and on runs SharControl's disable and enable callbacks again.
                _sc.gameObject.SetActive(false);
                _sc.gameObject.SetActive(true);
                _costilForSendTimePanel.SetActive(false);
                break;
            }
        }

        
    }
}
