/*
 * Slides a RectTransform horizontally in Update, toward x 7 when shown and x 154 when hidden,
 * keeping its y. Each public method resets _time and picks a direction.
 */
using UnityEngine;

public class MoveMenuDress : MonoBehaviour
{
    private RectTransform _rt;
    private float _time;
    private bool _leftInterpolate;
    private bool _rightInterpolate;

    private void Awake()
    {
        _rt = GetComponent<RectTransform>();
    }

    private void Update()
    {
        // _time grows by half the frame time, so a slide lasts about 2 seconds; after that Update
        // does nothing until _time is reset.
        if (_time < 1)
            _time += Time.deltaTime / 2;
        else
            return;

        if (_leftInterpolate)
        {
            // Each frame lerps from the current position with a growing t, which eases the motion
            // out; once t passes 1 the Lerp clamps and lands exactly on 7.
            _rt.anchoredPosition = Vector2.Lerp(_rt.anchoredPosition, new Vector2(7, _rt.anchoredPosition.y), _time);
        }
        if (_rightInterpolate)
        {
            _rt.anchoredPosition = Vector2.Lerp(_rt.anchoredPosition, new Vector2(154, _rt.anchoredPosition.y), _time);
        }
    }

    public void ShowMenu ()
    {
        _time = 0;
        _leftInterpolate = true;
        _rightInterpolate = false;
    }

    public void HideMenu ()
    {
        _time = 0;
        _leftInterpolate = false;
        _rightInterpolate = true;
    }

    public void SendNeedBool ()
    {
        // Works as a toggle: past x 45, nearer the hidden spot, the menu shows; otherwise it
        // hides.
        if (_rt.anchoredPosition.x > 45)
        {
            _time = 0;
            _leftInterpolate = true;
            _rightInterpolate = false;
        }
        else
        {
            _time = 0;
            _leftInterpolate = false;
            _rightInterpolate = true;
        }
    }

}
