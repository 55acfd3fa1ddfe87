/*
 * Numeric identifiers for external servers, numbered consecutively from 10000.
 */
namespace ConfigDef
{
    public enum ExternalServerId : int
    {
        FengCe = 10000,
        QCMoni = 10001,
        QudaoMoni = 10002,
    }
}
