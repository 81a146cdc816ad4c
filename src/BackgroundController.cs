/*
 * Picks a random world skin, applies its sprites and sky color, and keeps enough repeated tiles to
 * the right of the main background to cover the camera width. A coroutine polls every 0.2 s, works
 * out how many tiles that width needs, and either clones backgroundObj to add tiles or hides the
 * extras. Random picks draw from a shrinking copy of the ItemHolder world items, so every skin is
 * used once before any repeats.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BackgroundController : Singleton<BackgroundController> {
	public SpriteRenderer mainBackground;

	public List<SpriteRenderer> backgrounds = new List<SpriteRenderer>();

	public GameObject backgroundObj;

	float _mainBGWidth;
	float _subBGWorldWidth;

	List<WorldItem> _backgroundList = new List<WorldItem>();

	void Start() {
		InitStats();
		SetRandomBackground();

		SetNumberOfBackground(1);
		StartCoroutine(C_UpdateBackground());
	}

	void InitStats() {
		_mainBGWidth = mainBackground.size.x * mainBackground.transform.localScale.x;

		if (backgrounds.Count > 0) {
			_subBGWorldWidth = backgrounds.First().size.x * mainBackground.transform.localScale.x;
		}
	}

	public void SetRandomBackground() {
		if (_backgroundList.Count <= 0) {
			_backgroundList.AddRange(SingletonDontDestroy<ItemHolder>.Instance.worldItem);
		}

		int randIndex = Random.Range(0, _backgroundList.Count);
		SetSkin(_backgroundList[randIndex]);

		_backgroundList.RemoveAt(randIndex);
	}

	public void SetSkin(WorldItem item) {
		mainBackground.sprite = item.mainBackground;
		backgrounds.ForEach(b => b.sprite = item.subBackground);

		Singleton<CameraController>
			.Instance.SetSkyColor(item.skyColor);
	}

	IEnumerator C_UpdateBackground() {
		while (true) {
			yield return new WaitForSeconds(0.2f);
			SetNumberOfBackground(GetNeededBackgroundDependOnCamera());
		}
	}

	int GetNeededBackgroundDependOnCamera() {
		// Divides the width left after the main background into tiles, rounds up and adds one: a
		// camera width of 30, a main width of 20 and a tile width of 4 give 10 / 4 = 2.5, plus 1
		// for the remainder 2, plus 1, truncated to 4.
		float backgroundNeedRender = Singleton<CameraController>.Instance.GetWidth() - _mainBGWidth;
		return (int) (backgroundNeedRender / _subBGWorldWidth +
		              (backgroundNeedRender % _subBGWorldWidth > 0 ? 1 : 0) + 1);
	}

	void SetNumberOfBackground(int number) {
		if (number == backgrounds.Count && backgrounds.All(b => b.gameObject.activeSelf)) {
			return;
		}

		if (number > backgrounds.Count) {
			// Adds one tile per call, each placed a tile width right of the last, and recurses
			// until the count matches.
			CreateBackground();

			SetNumberOfBackground(number);

			return;
		}

		for (int i = 0; i < backgrounds.Count; i++) {
			backgrounds[i].gameObject.SetActive(i < number);
		}
	}

	SpriteRenderer CreateBackground() {
		GameObject go = Instantiate(backgroundObj, transform);
		SpriteRenderer child = go.GetComponent<SpriteRenderer>();
		go.transform.position = new Vector3(backgrounds.Last().transform.position.x + _subBGWorldWidth,
			mainBackground.transform.position.y);

		backgrounds.Add(child);

		return child;
	}
}
