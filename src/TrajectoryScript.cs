/*
 * Aims and shoots its ball. While active, a touch that begins starts an aim; the drag from the
 * touch-down point to the finger, reversed and times power, is the launch velocity, and dots show
 * the path it would take. Lifting the finger hides the dots and, unless the drag is zero, shoots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TrajectoryScript : MonoBehaviour
{
    public GameObject dotPrefab;
    public int numberOfDots = 30;
    public float power = 0.05f;
    public bool isActive;

    public Action OnBeginShootBall;
    public Action OnEndShootBall;

    [SerializeField]
    private TrajectoryType trajectoryType;

    const float DOT_TIME_STEP = 0.05f;

    List<GameObject> _dots = new List<GameObject>();
    Vector2 _beginTouchPos;
    bool _isAiming;

    public void SetNumberOfDots(int number)
    {
        numberOfDots = number;
    }

    public void SetTrajectoryType(TrajectoryType type)
    {
        trajectoryType = type;
    }

    void Update()
    {
        if (!isActive || Input.touchCount <= 0)
        {
            if (!isActive && _isAiming)
            {
                _isAiming = false;
                ShowDots(0, Vector2.zero);
            }
            return;
        }

        Touch touch = Input.GetTouch(0);
        if (touch.phase == TouchPhase.Began)
        {
            _isAiming = true;
            _beginTouchPos = touch.position;
        }
        if (!_isAiming) return;

        Vector2 velocity = (_beginTouchPos - touch.position) * power;
        if (touch.phase != TouchPhase.Ended)
        {
            ShowDots(numberOfDots, velocity);
            return;
        }

        _isAiming = false;
        ShowDots(0, velocity);
        if (velocity == Vector2.zero) return;

        if (OnBeginShootBall != null) OnBeginShootBall();
        GetComponent<Rigidbody2D>().velocity = velocity;
        if (OnEndShootBall != null) OnEndShootBall();
    }

    /// <summary>
    /// Places the first count dots on the predicted path, under the same gravity as the physics,
    /// and hides the rest.
    /// </summary>
    void ShowDots(int count, Vector2 velocity)
    {
        Vector2 start = transform.position;
        Vector2 gravity = Physics2D.gravity * GetComponent<Rigidbody2D>().gravityScale;
        Color color = trajectoryType == TrajectoryType.LONG ? new Color(1f, 0.8f, 0f) : Color.white;

        while (_dots.Count < count)
        {
            _dots.Add(Instantiate(dotPrefab, transform));
        }

        for (int i = 0; i < _dots.Count; i++)
        {
            _dots[i].SetActive(i < count);
            if (i >= count) continue;

            float t = (i + 1) * DOT_TIME_STEP;
            _dots[i].transform.position = start + velocity * t + gravity * (0.5f * t * t);
            _dots[i].GetComponent<SpriteRenderer>().color = color;
        }
    }
}
