namespace LanveNor.Ui.View
{
	/// <summary>
	/// The name of cache thread.
	/// </summary>
	public enum CacheThread
	{
		/// <summary>
		/// Thumbnail image.
		/// </summary>
		Thumbnail = 0,

		/// <summary>
		/// Details image.
		/// </summary>
		Details = 1
	}
}
