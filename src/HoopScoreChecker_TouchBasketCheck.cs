using UnityEngine;

public class HoopScoreChecker_TouchBasketCheck : MonoBehaviour
{
    /// <summary>
    /// Stays true until HoopScoreChecker reads it and clears it, or the next shot starts.
    /// </summary>
    public bool isTrigger;

    void OnEnable()
    {
        GameEventBroadcaster.OnBallShootedBroadcast += OnBallShooted;
    }

    void OnDisable()
    {
        GameEventBroadcaster.OnBallShootedBroadcast -= OnBallShooted;
    }

    // A touch left by a missed shot is not carried over to the next one.
    void OnBallShooted(BallController ball)
    {
        isTrigger = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<BallController>() != null)
        {
            isTrigger = true;
        }
    }
}
