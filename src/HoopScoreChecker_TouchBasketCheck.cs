using UnityEngine;

public class HoopScoreChecker_TouchBasketCheck : MonoBehaviour
{
    /// <summary>
    /// Stays true until HoopScoreChecker reads it and clears it.
    /// </summary>
    public bool isTrigger;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<BallController>() != null)
        {
            isTrigger = true;
        }
    }
}
