/*
 * Detects a ball passing through the ring trigger and judges whether the pass was perfect. On
 * entry it records which side the ball came from and the ball's velocity. On exit through the
 * other side it calls the callback set by SetTriggerCallback with the ball, the direction and the
 * perfect flag.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class HoopScoreChecker : MonoBehaviour
{
    public HoopScoreChecker_TouchBasketCheck perfectChecker;
    private bool _isBallGoingDown = true;
    private System.Action<BallController, bool, bool> OnBallTriggerCallback;

    public void SetTriggerCallback(System.Action<BallController, bool, bool> callback)
    {
        OnBallTriggerCallback = callback;
    }

    bool _isBallTouchBackBoard = false;

    float inVelocity;
    Vector3 inVelocityVec = Vector3.zero;
    float atLeastInVelocity = 5;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<BallController>() != null)
        {
            var rb = collision.gameObject.GetComponent<Rigidbody2D>();
            // A ball that enters with its centre above the checker is taken as moving down.
            _isBallGoingDown = collision.transform.position.y > transform.position.y;

            inVelocity = Mathf.Sqrt(rb.velocity.x * rb.velocity.x + rb.velocity.y * rb.velocity.y); ;

            inVelocityVec = rb.velocity;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<BallController>() != null)
        {
            // This is true only when the ball leaves on the side opposite to where it entered, in
            // either direction: entered above and left below, or entered below and left above.
            if (_isBallGoingDown == collision.transform.position.y < transform.position.y)
            {
                var rb = collision.gameObject.GetComponent<Rigidbody2D>();
                var outVelocity =  Mathf.Sqrt(rb.velocity.x * rb.velocity.x + rb.velocity.y * rb.velocity.y);

               Debug.Log(gameObject.name + "OnBallTriggerCallback");
                // A perfect shot needs no basket touch, an entry speed above 5 that the exit speed
                // beats, and an unchanged vertical direction. For example, 8 in and 9 out passes,
                // but 8 in and 7 out fails. IsTouchTheBasket comes first, so its flag is read and
                // cleared on every counted pass.
                OnBallTriggerCallback(collision.gameObject.GetComponent<BallController>(), _isBallGoingDown, !IsTouchTheBasket() && IsDoNotTouchTheBasket(inVelocity, outVelocity) && (inVelocityVec.y > 0) == (rb.velocity.y > 0));
            }
        }
    }

    bool IsTouchTheBasket()
    {
        if (!perfectChecker) return false;

        var isTrigger = perfectChecker.isTrigger;
        perfectChecker.isTrigger = false;
        return isTrigger;
    }

    bool IsEnoughtSpeedToPerfect(float inVec, float outVec)
    {
        return inVec > 13 && outVec > inVec - 3;
    }

    bool IsDoNotTouchTheBasket(float inVec, float outVec)
    {
        return inVec > atLeastInVelocity && outVec > inVec;
    }
}
