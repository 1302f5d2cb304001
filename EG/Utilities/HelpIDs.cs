namespace GARRETRA.EG.Utilities
{
	/// <summary>
	/// Help topic numbers, passed to OnlineHelp.ShowTopic.
	/// </summary>
	public enum HelpIDs
	{
		Topics = 1000,
		ProjectTreeView,
		ProcessFlowView,
		LogView,
		TaskStatusView,
		DataGrid,
		StoredProcessView,
		ServerView,
		DataView
	}
}
