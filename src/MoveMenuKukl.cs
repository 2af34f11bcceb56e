/*
 * Slides a panel between x -15 and x -80 with coroutines and swaps which arrow is visible.
 * SendNeedBool picks the direction from the position and the flags, stops the opposite coroutine,
 * and starts a new one. Both coroutines share _time. ShowMenu and HideMenu only set the flags and
 * _time and start no motion.
 */
using System.Collections;
using UnityEngine;

public class MoveMenuKukl : MonoBehaviour
{
    private Coroutine _leftCor;
    private Coroutine _rightCor;

    private RectTransform _rt;
    private float _time;
    private bool _leftInterpolate;
    private bool _rightInterpolate;

    public GameObject _rightArrow;
    public GameObject _leftArrow;

    private void Awake()
    {
        _rt = GetComponent<RectTransform>();
    }

    public void ShowMenu()
    {
        _time = 0;
        _leftInterpolate = true;
        _rightInterpolate = false;
    }

    public void HideMenu()
    {
        _time = 0;
        _leftInterpolate = false;
        _rightInterpolate = true;
    }

    public void SendNeedBool()
    {
        // The flags from the previous slide make the next call go the other way: after RightMove,
        // _leftInterpolate stays true, so the next call takes the second branch.
        if (_rt.anchoredPosition.x < -61 && _leftInterpolate == false)
        {
            _time = 0;
            _leftInterpolate = true;
            _rightInterpolate = false;
            if (_leftCor != null)
                StopCoroutine(_leftCor);
            // The other coroutine is stopped first because both write _time and the position, and
            // they would pull toward opposite targets.
            _rightCor = StartCoroutine(RightMove());
        }
        else if (_rightInterpolate == false)
        {
            _time = 0;
            _leftInterpolate = false;
            _rightInterpolate = true;
            if (_rightCor != null)
                StopCoroutine(_rightCor);
            _leftCor = StartCoroutine(LeftMove());
        }
    }

    private IEnumerator RightMove()
    {
        _rightArrow.SetActive(false);
        _leftArrow.SetActive(true);

        while (_time < 1)
        {
            // _time reaches 1 after about 2 seconds; the growing t eases the panel toward its
            // target.
            _time += Time.deltaTime / 2;
            _rt.anchoredPosition = Vector2.Lerp(_rt.anchoredPosition, new Vector2(-15, _rt.anchoredPosition.y), _time);
            yield return null;
        }
        _rightInterpolate = false;
    }

    private IEnumerator LeftMove()
    {
        _rightArrow.SetActive(true);
        _leftArrow.SetActive(false);

        while (_time < 1)
        {
            _time += Time.deltaTime / 2;
            _rt.anchoredPosition = Vector2.Lerp(_rt.anchoredPosition, new Vector2(-80, _rt.anchoredPosition.y), _time);
            yield return null;
        }
        _leftInterpolate = false;
    }
}
