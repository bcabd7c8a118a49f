/*
 * Holds the folder and file-name pattern used to find sensor libraries.
 */
namespace LanveNor.Manager.VersionCheckManager
{
    public class ClassVersionCheckConst
    {
        public const string sSensorDllFolder = "/sensor";
        public const string sSensorDllExtension = "*.dylib";

    }
}
