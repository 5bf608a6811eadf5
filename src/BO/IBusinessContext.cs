/*
 * Marker interface with no members, used as the common context type.
 */
namespace MELDADEX.APP.BO
{
    public interface IBusinessContext
    {
    }
}
