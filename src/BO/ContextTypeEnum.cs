/*
 * Enumeration of context types, with one member defined.
 */
namespace MELDADEX.APP.BO
{
    public enum ContextTypeEnum
    {
        ADMIN
    }
}
