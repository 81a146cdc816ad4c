/*
 * Each frame, scans BallManager's balls from last to first and asks it to hide the first one found
 * left of leftCam or below botCam, so at most one ball is handed off per frame.
 */
using UnityEngine;

public class BallHider : MonoBehaviour {
	public GameObject ball;
	public Transform leftCam;
	public Transform botCam;

	void Update() {
		for (int i = Singleton<BallManager>.Instance.balls.Count - 1; i >= 0; i--) {
			if (Singleton<BallManager>.Instance.balls[i].transform.position.x <= leftCam.position.x
			    || Singleton<BallManager>.Instance.balls[i].transform.position.y <= botCam.position.y) {
				Singleton<BallManager>.Instance.OnBallNeedToHide(Singleton<BallManager>.Instance.balls[i]);
				break;
			}
		}
	}
}
