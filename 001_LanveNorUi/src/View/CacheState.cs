namespace LanveNor.Ui.View
{
	/// <summary>
	/// The state of cache.
	/// </summary>
	public enum CacheState
	{
		/// <summary>
		/// Unknown.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Cached.
		/// </summary>
		Cached = 1,

		/// <summary>
		/// Thumbnail Error.
		/// </summary>
		Error = 2,

	}
}
