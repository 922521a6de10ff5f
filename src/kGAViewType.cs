// Analytics indexes sent to the plug-in by kAdvManager.GASendView and GASendEvent.
public enum kGAViewType {
	top,
	play,
	result,
	howto,
	ranking,
	miberixgames,
};

public enum kGALabelType {
	EventPlayID,
	EventReplayID,
	EventHowToID,
	EventReviewID,
	EventTwitterID,
	EventLeaderBoard,
	EventMiberixID,
	EventTopID,
};
