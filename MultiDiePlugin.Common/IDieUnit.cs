namespace MultiDiePlugin.Common
{
	/// <summary>
	/// One die of a multi-die holder, as the host sees it.
	/// </summary>
	public interface IDieUnit
	{
		int DieId { get; }
		string Label { get; }
		string Description { get; set; }
		string ColorKey { get; set; }
		object ToolTip { get; set; }
	}
}
