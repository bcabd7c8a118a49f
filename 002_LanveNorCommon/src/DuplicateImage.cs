/*
 * Three-state image duplicate flag numbered 0 to 2, with Non as the default.
 */
namespace LanveNor.Common
{
        public enum DuplicateImage
        {
            Non,
            Duplicate,
            Unique,
        }
}
