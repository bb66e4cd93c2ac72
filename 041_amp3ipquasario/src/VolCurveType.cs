/*
 * Lists the volume curve types; DEFAULT is an alias for SPEAKER_POINT and shares its value 0.
 */
namespace amp3_ip_quasario 
{
    public enum VolCurveType
    {
        SPEAKER_POINT = 0,
        LEGACY = 1,
        VIRTUAL_POINT = 2,
        DEFAULT = SPEAKER_POINT
    }
}
