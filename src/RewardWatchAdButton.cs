using System;
/// <summary>
/// A press runs availableActionButton; a completed reward ad runs finishWatchAdAction.
/// </summary>
public class RewardWatchAdButton : SDKComponent {
	public Action finishWatchAdAction;
	public Action<RewardWatchAdButton> availableActionButton;

	public void OnClick () {
		if (availableActionButton != null) {
			availableActionButton (this);
		}
	}

	public override void OnRewardAdCompleted () {
		if (finishWatchAdAction != null) {
			finishWatchAdAction ();
		}
	}
}
