/*
 * Runs a three-stage reveal on a rotating 3D object. When no spins remain, OnEnable calls
 * IntersitialBanner and shows a timer panel; otherwise it starts Cycle_1. Each Cycle coroutine
 * spins the object with an eased curve for four seconds, then shows one slider and starts a
 * 30-second hint timer. When that slider reaches its end, Slider_1_Control calls a SendCycle
 * method, which stops the timer, applies a sprite through GameManager, fades one mesh out by
 * raising its _Cutoff and starts the next spin. The third of these ends the round. OnDisable stops
 * all coroutines, so a round left midway restarts from the first spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class SharControl : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{

    public float elapsedTime;
    public float mainTime = 3.0f;

    private bool isRotate;

    [HideInInspector]
    public int _step;

    public float _mainValueY;
    public float _minValueY;
    public float _maxValueY = 720.0f;

    private GameManager _gm;

    public MeshRenderer[] _allPartsMesh;
    public Slider[] _allSliderStep;
    public Animator _animator;
    public TutorialControl _tc;
    public GameObject _panelTimer;
    private Coroutine _timerToTutorial;

    public GameObject _tutorObj;

    private void OnEnable()
    {
        _gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        _animator.enabled = false;

        // With no spins left the round does not start: only the timer panel is shown, and the
        // meshes and rotation keep their last state.
        if (_gm._counterToRestartRotate <= 0)
        {
            _gm.IntersitialBanner();
            _panelTimer.SetActive(true);
            return;
        }

        StartCoroutine(Cycle_1());
        gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
        
        // Cutoff is reset on every material of every part, so meshes faded out in an earlier round
        // appear whole again.
        foreach (MeshRenderer _mr in _allPartsMesh)
        {
            foreach (Material _material in _mr.materials)
            {
                _material.SetFloat("_Cutoff", 0);                
            }           
        }

        foreach(MeshRenderer _mr in _allPartsMesh)
        {
            _mr.gameObject.SetActive(true);
        }

        _gm._girlsForDisable.gameObject.SetActive(false);
        
    }

    public void StartMoveShar()
    {
    }

    private void OnDisable()
    {
        foreach (Slider _slider in _allSliderStep)
        {
            _slider.gameObject.SetActive(false);
        }

        // Stopping all coroutines here means a re-enable begins a fresh round from Cycle_1 rather
        // than resuming the old one.
        StopAllCoroutines();
    }


    private void OnMouseDown()
    {
        // This only sets the flag and the clock; the flag is read by the while loops of the Cycle
        // coroutines, which also set it themselves.
        if (!isRotate)
        {
            isRotate = true;
            elapsedTime = 0;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {

    }
    public void OnDrag(PointerEventData eventData)
    {
    }
    public void OnEndDrag(PointerEventData eventData)
    {

    }

    /// <summary>
    /// Smoothstep easing reshapes value as 3v^2 - 2v^3 before the lerp, so motion starts and ends
    /// slowly. For example, v = 0.25 gives 0.15625 and v = 0.5 gives the midpoint. Value is
    /// expected to lie in 0..1.
    /// </summary>
    public static float Hermite(float start, float end, float value)
    {
        return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
    }

    public void DisableAllSliders()
    {
        foreach (Slider _slider in _allSliderStep)
        {
            _slider.gameObject.SetActive(false);
        }
    }

    private IEnumerator Cycle_1()
    {

        isRotate = true;
        elapsedTime = 0;
        mainTime = 4.0f;
        _mainValueY = 0f;
        _minValueY = 180f;
        // Turning from 180 to 1620 covers 1440 degrees, which is four full turns in four seconds.
        _maxValueY = 1620f;
        _step = 0;

        while (isRotate)
        {

            elapsedTime += Time.deltaTime;
            float progression = elapsedTime / mainTime;
            if (progression > 1.0f)
            {
                progression = 1.0f;
            }

            _mainValueY = Hermite(_minValueY, _maxValueY, progression);

            // Progression is clamped first, so the last frame lands exactly on the end angle
            // before the loop stops.
            if (elapsedTime > mainTime)
            {
                isRotate = false;
            }

            transform.rotation = Quaternion.Euler(0, _mainValueY, 0);

            yield return null;
        }

        // The tutorial starts from here at most twice while tutorial progress stays 0, counted in
        // GameManager.
        if (_gm._isTutorialProgress == 0 && _gm._costilForTutorial < 2)
        {
            _gm._costilForTutorial++;

            _tc.gameObject.SetActive(true);
            _tc.ProgressTutorial(0);
        }

        _allSliderStep[0].gameObject.SetActive(true);
        _timerToTutorial = StartCoroutine(TimerForTutor());

    }

    public void SendCycle_1_1()
    {
        // Stopping the pending timer keeps the hint from appearing after the player has completed
        // the slider.
        StopCoroutine(_timerToTutorial);
        _gm.ApplySpriteHeadToScene();
        StartCoroutine(Cycle_1_1());
    }

    private IEnumerator Cycle_1_1()
    {
        float _cutOffValue = 0.0f;
        // Cutoff grows by half of each frame's delta time until it reaches 0.2, which takes about
        // 0.4 seconds (roughly 24 frames at 60 fps); then the part is hidden.
        while (_cutOffValue < 0.2f)
        {
            _cutOffValue += Time.deltaTime / 2;

            _allPartsMesh[0].materials[0].SetFloat("_Cutoff", _cutOffValue);           
            yield return null;
        }

        _allPartsMesh[0].gameObject.SetActive(false);
        _step = 1;
        Send2Cykle();
    }
    public void Send2Cykle()
    {        
        StartCoroutine(Cycle_2());
    }

    private IEnumerator Cycle_2()
    {
        isRotate = true;
        elapsedTime = 0;
        mainTime = 4.0f;
        _mainValueY = 0f;
        _minValueY = 180f;
        // Y turns five full times (180 to 1980) while X and Z sweep at the same eased pace.
        _maxValueY = 1980f;

        float _mainValueX = 0;
        float _minValueX = 0;
        float _maxValueX = -496;

        float _mainValueZ = 0;
        float _minValueZ = 0;
        float _maxValueZ = 1800;

        _step = 0;

        while (isRotate)
        {

            elapsedTime += Time.deltaTime;
            float progression = elapsedTime / mainTime;
            if (progression > 1.0f)
            {
                progression = 1.0f;
            }

            _mainValueY = Hermite(_minValueY, _maxValueY, progression);
            _mainValueX = Hermite(_minValueX, _maxValueX, progression);
            _mainValueZ = Hermite(_minValueZ, _maxValueZ, progression);


            if (elapsedTime > mainTime)
            {
                isRotate = false;
            }

            transform.rotation = Quaternion.Euler(_mainValueX, _mainValueY, _mainValueZ);

            yield return null;
        }

        _allSliderStep[1].gameObject.SetActive(true);
        _timerToTutorial = StartCoroutine(TimerForTutor());

    }

    public void SendCycle_2_1()
    {
        StopCoroutine(_timerToTutorial);
        _gm.ApplySpriteBodyToScene();
        StartCoroutine(Cycle_2_1());
    }

    private IEnumerator Cycle_2_1()
    {
        float _cutOffValue = 0.0f;
        while (_cutOffValue < 0.2f)
        {
            _cutOffValue += Time.deltaTime / 2;

            _allPartsMesh[1].materials[0].SetFloat("_Cutoff", _cutOffValue);
            yield return null;
        }

        _allPartsMesh[1].gameObject.SetActive(false);
        _step = 2;
        Send3Cykle();
    }

    public void Send3Cykle()
    {
        StartCoroutine(Cycle_3());
    }

    private IEnumerator Cycle_3()
    {

        isRotate = true;
        elapsedTime = 0;
        mainTime = 4.0f;

        float _mainValueX = 0;
        float _minValueX = -135f;
        float _maxValueX = -1140;

        _mainValueY = 0f;
        _minValueY = 180f;
        _maxValueY = 1800f;

        float _mainValueZ = 0;
        float _minValueZ = 0;
        float _maxValueZ = -1800;

        _step = 0;

        while (isRotate)
        {

            elapsedTime += Time.deltaTime;
            float progression = elapsedTime / mainTime;
            if (progression > 1.0f)
            {
                progression = 1.0f;
            }

            _mainValueY = Hermite(_minValueY, _maxValueY, progression);
            _mainValueX = Hermite(_minValueX, _maxValueX, progression);
            _mainValueZ = Hermite(_minValueZ, _maxValueZ, progression);


            if (elapsedTime > mainTime)
            {
                isRotate = false;
            }

            transform.rotation = Quaternion.Euler(_mainValueX, _mainValueY, _mainValueZ);

            yield return null;
        }

        _allSliderStep[2].gameObject.SetActive(true);
        _timerToTutorial = StartCoroutine(TimerForTutor());
    }

    public void SendCycle_3_1()
    {
        StopCoroutine(_timerToTutorial);
        _gm.ApplySpriteFootToScene();
        StartCoroutine(Cycle_3_1());
    }

    private IEnumerator Cycle_3_1()
    {
        float _cutOffValue = 0.0f;
        while (_cutOffValue < 0.2f)
        {
            _cutOffValue += Time.deltaTime / 2;

            _allPartsMesh[2].materials[0].SetFloat("_Cutoff", _cutOffValue);
            yield return null;
        }

        _allPartsMesh[2].gameObject.SetActive(false);
        _step = 3;
        // The third layer ends the round: a doll is won and one spin is used.
        _gm.ApplySpriteGirlToScene();
        _gm.CounterRotateSharUi();
    }

    private IEnumerator TimerForTutor()
    {
        float _time = 0;
        // The timer counts 30 one-second waits, then shows the hint object, unless a SendCycle
        // method or OnDisable stops it first.
        while(_time < 30)
        {
            yield return new WaitForSeconds(1);
            _time++;
        }
        _tutorObj.SetActive(true);
    }
}
