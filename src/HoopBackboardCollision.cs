/*
 * Plays the backboard sound when a ball hits this collider with a relative speed above 3; slower
 * touches make no sound.
 */
using UnityEngine;
using Vexe.Runtime.Types;

public class HoopBackboardCollision : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        var ball = collision.gameObject.GetComponent<BallController>();
        // Detect if this ball collision with this
        if (ball != null)
        {
            if (collision.relativeVelocity.magnitude > 3f)
            {
                SingletonDontDestroy<BasketSoundManager>.Instance.PlaySound(SoundType.BACK_BOARD);
            }
        }
    }
}
