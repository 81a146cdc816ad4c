/*
 * Runs the stage transition. Show activates the view and plays its intro, then calls the middle
 * callback and starts Hide 0.5 s later. Hide plays the outro, deactivates the view and calls the
 * dismiss callback that Show stored.
 */
using Vexe.Runtime.Types;

public class NextStageController : Singleton<NextStageController> {
	public NextStageView nextStageView;
	public UIDoneStage UiDoneStage;

	System.Action _callback;

	public void SetStage(int stage) {
		nextStageView.SetStage(stage);
	}

	[Show]
	public void Show(System.Action midleCallback = null, System.Action dismissCallback = null) {
		_callback = dismissCallback;
		nextStageView.gameObject.SetActive(true);
		nextStageView.Show(() => {
			if (midleCallback != null) {
				midleCallback();
			}
			DG.Tweening.DOVirtual.DelayedCall(0.5f, Hide);
		});
	}

	public void Hide() {
		nextStageView.Hide(() => {
			nextStageView.gameObject.SetActive(false);
			if (_callback != null) {
				_callback();
			}
		});
	}
}
