/*
 * Exposes a context's application manager through a read-only property.
 */
namespace MELDADEX.APP.BO
{
    public interface IBusinessContextBase
    {
        ContextApplicationManager Application { get; }
    }
}
