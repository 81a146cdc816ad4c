using UnityEngine;

public class GroundCollisionDectetor : MonoBehaviour
{
    /// <summary>
    /// Plays a bounce sound for hard hits and hides a ball that keeps touching the ground.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        var ball = collision.gameObject.GetComponent<BallController>();
        // Detect if this ball collision with this
        if (ball != null)
        {
            // detect collision detla velocity to play sound
            // Normal bound droped vec is about 4 - 5
            if (collision.relativeVelocity.magnitude > 4f)
            {
                SingletonDontDestroy<BasketSoundManager>.Instance.PlaySound(SoundType.BOUNCE);
            }

            // Try to detec if a ball continuously bouuce on the char
            if (ball.touchGroundTime == 0)
            {
                ball.touchGroundTime = Time.timeSinceLevelLoad;
            }
            else
            {
                // A second contact 0.05 s or more after the first hides the ball; a quicker repeat
                // only updates the time.
                if (Time.timeSinceLevelLoad - ball.touchGroundTime >= 0.05f) // delta times to touch time
                {
                    Singleton<BallManager>.Instance.OnBallNeedToHideWithEffect(ball);
                }
                else
                {
                    ball.touchGroundTime = Time.timeSinceLevelLoad;
                }
            }
        }
    }
}
