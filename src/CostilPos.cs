/*
 * Stores the local position and rotation once in Awake, then restores them on every enable so that
 * earlier movement is undone.
 */
using UnityEngine;

public class CostilPos : MonoBehaviour
{
    private Vector3 _startPos;
    private Vector3 _startRot;

    private void Awake()
    {
        _startPos = transform.localPosition;
        _startRot = transform.localEulerAngles;

    }

    private void OnEnable()
    {
        transform.localPosition = _startPos;
        transform.localEulerAngles = _startRot;
    }
}
