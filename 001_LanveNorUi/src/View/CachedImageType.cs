namespace LanveNor.Ui.View
{
	/// <summary>
	/// Cached image type.
	/// </summary>
	internal enum CachedImageType
	{
		/// <summary>
		/// Image.
		/// </summary>
		Thumbnail = 0,

		/// <summary>
		/// Small mark icon.
		/// </summary>
		SmallIcon = 1,

		/// <summary>
		/// Large mark icon.
		/// </summary>
		LargeIcon = 2,
	}
}
