namespace LanveNor.Common
{
    /// <summary>
    /// The developing the main process decided on, as set in uiDevelopingDesignation. The first
    /// four share the values of EDevelopingDesignation; 10 is the quick zoom developing.
    /// </summary>
    public enum E_DecisionProcessType : uint
    {
        DECISION_OFF = 0,
        DECISION_ORG = 1,
        DECISION_FIXFRAME = 2,
        DECISION_FIXFRAME_LOUPE = 3,
        DECISION_ZOOM = 10,
    }
}
