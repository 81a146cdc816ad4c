/*
 * Converts screen edge and corner positions to world space through the main camera, and loads
 * scenes while adjusting ad state. Each point uses screen depth 0, so the returned z is the
 * camera's own z, and x and y mark the screen edges as expected with an orthographic camera.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public static class SceneUtil
{
	public static Vector3 LeftWorldPoint()
	{
		// Uses the pixel at the left edge, half-way up; on a 1334x750 screen that is (0, 375).
		return Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height/2f));
	}

	public static Vector3 RightWorldPoint()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height/2f));
	}

	public static Vector3 LeftTopWorldPoint()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height));
	}
	public static Vector3 LeftBottomWorldPoint()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(0, 0));
	}

	public static Vector3 RightTopWorldPoint()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
	}
	public static Vector3 RightBottomWorldPoint()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0));
	}

	public static Vector3 TopWorldPoint()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2f, Screen.height));
	}

	public static Vector3 BottomWorldPoint()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2f, 0));
	}

	public static void LoadScene(string sceneName) {
		// SceneManager.LoadScene switches scenes at the next frame, so the ad code below runs
		// while the current scene is still active.
		SceneManager.LoadScene(sceneName);

		if (AdManager.Instance != null) { //check if have ad admod script in
            if (sceneName.Equals("HomeScene"))
            {
                // Going back to HomeScene re-arms the one-per-visit interstitial used by
                // ShowAdFullAfterSelectStage.
                AdManager.Instance.isAbleToShowStageAd = true;
            }

            // Hides first and then shows only for the two listed scenes, so every other scene ends
            // with the banner hidden.
            AdManager.Instance.HideBanner();
            switch (sceneName)
            {
                case "HomeScene":
                case "GameScene":
                    AdManager.Instance.ShowBanner();
                    break;
                default:
                    break;
            }
        }
	}

    public static float GetHeightRatio()
    {
        // Float division; for example, a 1500-pixel-tall screen gives 1500 / 750 = 2.0.
        return Screen.height / 750.0f;
    }
}
