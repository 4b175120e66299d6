/*
 * Moves this object's local position along a straight line from a start point to an end point,
 * over and over, once StartAnim sets the path and speed and turns the object about z to face along
 * the path. Stop freezes the object where it is.
 */
using UnityEngine;

public class ArrowAnim : MonoBehaviour
{
    private Vector3 _startPos = Vector3.zero;
    private Vector3 _endPos = Vector3.zero;
    private float _speed = 5;

    private const int _dragUnitTime = 1;

    private Transform _tran = null;
    private bool _beginDrag;
    private float _dragTime;
    private float _timer;      // 时间计数器

    void Awake()
    {
        _tran = gameObject.transform;
        _beginDrag = false;
    }

    void Update()
    {
        if (_beginDrag)
        {
            // When the timer passes the path length it wraps to zero, so each pass starts again at
            // the start point. With a 10-unit path and speed 5, each pass lasts two seconds.
            if (_timer > _dragTime) _timer = 0;

            // A path of no length stays on its start.
            float factor = _dragTime > 0 ? _timer / _dragTime : 0;
            _tran.localPosition = _startPos + factor * (_endPos - _startPos);
            // Advances by speed times the frame's time, so speed 5 runs a 5-unit path in a second.
            _timer += _speed * Time.deltaTime;
        }
    }

    public void StartAnim(Vector3 start, Vector3 end, float speed = 5)
    {
        _startPos = start;
        _endPos = end;

        Rotate(_startPos, _endPos);

        // The unit time is 1, so the duration equals the path length and is measured in the same
        // units that the timer advances by.
        this._dragTime = (_endPos - _startPos).magnitude / _dragUnitTime;
        _speed = speed;

        this._timer = 0;
        _beginDrag = true;
    }

    public void Stop()
    {
        _beginDrag = false;
    }

    private void Rotate(Vector3 start, Vector3 end)
    {
        if (_tran != null)
        {
            Quaternion rotation = Quaternion.FromToRotation(Vector3.forward, end - start);
            // Only the z Euler angle of the forward-to-direction rotation is kept, so the object
            // turns only within its local XY plane.
            _tran.localRotation = Quaternion.AngleAxis(rotation.eulerAngles.z, Vector3.forward);
        }
    }
}
