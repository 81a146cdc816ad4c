/*
 * Keeps the orthographic camera wide enough to show the farthest ball, with the view's left and
 * bottom edges on the background's. Every 0.2 s it recomputes the width and tweens the size and
 * container position over 0.5 s. It kills any running tweens first, so only the latest target is
 * followed. The click collider is resized to the same area.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Vexe.Runtime.Types;

public class CameraController : Singleton<CameraController> {
	public BoxCollider2D ballClickedCol;
	public Camera camera;

	public Transform cameraContainer;
	public float minBallPaddingX = 1;

	public SpriteRenderer background;

	float _cameraChangedDuration = 0.5f;
	float _minWidthSize;
	Vector2 _backgroundSize;

	Tweener _camScaleTweener;
	Tweener _camPosTweener;

	public float GetWidth() {
		return camera.orthographicSize * 2 * camera.aspect;
	}

	void Start() {
		_backgroundSize = new Vector2(background.size.x * background.transform.localScale.x,
			background.size.y * background.transform.localScale.y);
		_minWidthSize = _backgroundSize.x;

		UpdateCamera();

		StartCoroutine(C_CameraSizePositionControl());
	}

	IEnumerator C_CameraSizePositionControl() {
		float deltaTime = 0.2f;
		while (true) {
			yield return new WaitForSeconds(deltaTime);
			UpdateCamera(deltaTime);
		}
	}

	public void SetSkyColor(Color color) {
		camera.backgroundColor = color;
	}

	public void UpdateCamera(float dt = 0f) {
		// The width runs from the background's left edge to the farthest ball plus padding, and
		// never falls below the background width: with a width of 20, a ball x of 12 and padding 1
		// it is 23, and camPosX becomes 11.5 - 10 = 1.5.
		float currentCamWidth = (_backgroundSize.x / 2 + Singleton<BallManager>.instance.GetFarestBallPosition().x +
		                         minBallPaddingX);

		float camWidth = Mathf.Clamp(currentCamWidth,
			_minWidthSize, currentCamWidth);
		// orthoSize holds the full view height here; half of it is the value that Unity's
		// orthographicSize expects.
		float orthoSize = camWidth / camera.aspect;

		float orthoSizeShouldBe = orthoSize / 2.0f;

		if (_camScaleTweener != null) {
			_camScaleTweener.Kill();
		}

		if (camera.orthographicSize != orthoSizeShouldBe) {
			_camScaleTweener = DOVirtual.Float(camera.orthographicSize, orthoSizeShouldBe, _cameraChangedDuration,
				f => camera.orthographicSize = f).SetEase(Ease.Linear);
		}

		float camPosX = camWidth / 2 - _backgroundSize.x / 2;
		float camPosY = orthoSize / 2 - _backgroundSize.y / 2;

		if (_camPosTweener != null) {
			_camPosTweener.Kill();
		}
		_camPosTweener = cameraContainer.DOMove(new Vector3(camPosX, camPosY), _cameraChangedDuration)
			.SetEase(Ease.Linear);


		ballClickedCol.offset = new Vector2(camPosX, camPosY);
		ballClickedCol.size = new Vector2(camWidth, orthoSize);
	}
}
