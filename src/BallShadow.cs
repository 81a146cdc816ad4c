/*
 * Follows its ball along x on a fixed ground line, shrinks as the ball rises, and is shown only
 * while the ball is active.
 */
using UnityEngine;

public class BallShadow : MonoBehaviour {
	public BallController ball;

	float _distanceFromTop;

	void Start() {
		_distanceFromTop = Mathf.Abs(SceneUtil.TopWorldPoint().y - SceneUtil.BottomWorldPoint().y) -
		                   Mathf.Abs(SceneUtil.BottomWorldPoint().y - transform.position.y);
	}

	void Update() {
		if (!ball) {
			return;
		}
		gameObject.SetActive(ball.gameObject.activeInHierarchy);
		transform.position = new Vector3(ball.transform.position.x, transform.position.y);

		float distance = ball.transform.position.y - transform.position.y;
		// Scale falls linearly with height and stops at 0.5: a ball half of _distanceFromTop above
		// the shadow gives 1 - 0.5 * 0.5 = 0.75.
		float scale = Mathf.Clamp(1 - 0.5f * distance / _distanceFromTop, 0.5f, 1f);
		transform.localScale = new Vector2(scale, scale);
	}
}
