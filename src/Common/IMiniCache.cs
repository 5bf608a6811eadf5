/*
 * Marker interface with no members, used as the cache type.
 */
namespace MELDADEX.APP.Common
{
    public interface IMiniCache
    {
    }
}
