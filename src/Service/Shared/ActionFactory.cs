using System;

namespace MELDADEX.APP.Service.Shared
{
    public static class ActionFactory
    {
        /// <summary>
        /// The name under which the server knows the type.
        /// </summary>
        public static string GetType(Type type)
        {
            return type.FullName;
        }
    }
}
