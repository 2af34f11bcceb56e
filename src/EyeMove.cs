/*
 * Each physics step either pins the object to _startPos while _isReturn is set, or drives its 2D
 * body toward the mouse's world position and clamps it to a small box.
 */
using UnityEngine;

public class EyeMove : MonoBehaviour
{
    Rigidbody2D rb;
    Vector3 _target;

    public Vector2 _startPos;
    private float speed = 3f;
    public bool _isReturn = true;

    private void OnEnable()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        if(_isReturn == true)
        {
            transform.position = _startPos;
            return;
        }
        else
        {
            Vector3 mousePos = Input.mousePosition;
            // A depth of 10 makes ScreenToWorldPoint return a point 10 units in front of the
            // camera, not the camera plane.
            mousePos.z = 10;
            _target = Camera.main.ScreenToWorldPoint(mousePos);
            Vector2 moveDir = (_target - transform.position).normalized;
            rb.velocity = moveDir * speed * Time.deltaTime * 30;
            // The position is clamped after the velocity is set, so the object stays within x -0.5
            // to -0.33 and y 0.61 to 1.04.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -0.5f, -0.33f), Mathf.Clamp(transform.position.y, 0.61f, 1.04f));

        }
    }
}
