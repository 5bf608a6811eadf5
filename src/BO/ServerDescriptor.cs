/*
 * Empty class with no members; its instances carry no data.
 */
namespace MELDADEX.APP.BO
{
    public class ServerDescriptor
    {
    }
}
