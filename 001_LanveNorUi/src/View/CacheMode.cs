namespace LanveNor.Ui.View
{
	/// <summary>
	/// Cache mode.
	/// </summary>
	public enum CacheMode
	{
		/// <summary>
		/// Make cache when the item is in the view.
		/// </summary>
		OnDemand = 0,

		/// <summary>
		/// Make cache continuously.
		/// </summary>
		Continuous = 1
	}
}
