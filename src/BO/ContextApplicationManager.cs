/*
 * Empty class; its instances carry no state or behaviour of their own.
 */
namespace MELDADEX.APP.BO
{
    public class ContextApplicationManager
    {
    }
}
