namespace DRALEZO.FolderTree.Controls
{
    /// <summary>
    /// Theme of the node arrow.
    /// </summary>
    public enum NodeArrowTheme
    {
        /// <summary>
        /// Default is 0, the value of an unset field.
        /// </summary>
        Default = 0,
        Light = 1,
        Dark = 2
    }
}
