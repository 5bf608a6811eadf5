/*
 * Returns the application resource string stored under a key; a key with no entry yields null.
 */
using MELDADEX.APP.Resources;

namespace MELDADEX.APP.Common
{
    public static class ResAppText
    {
        public static string Text(string key)
        {
            return AppResource.ResourceManager.GetString(key);
        }
    }
}
