/*
 * Empty class; its instances hold no data or behaviour.
 */
namespace MELDADEX.APP.DB
{
    public class SqlDatabase
    {
    }
}
