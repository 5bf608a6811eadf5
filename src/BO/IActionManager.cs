/*
 * Contract for the operations a context runs on records of a given type. These are select by
 * query, get by key, post a record, post with a background worker, close, and report the server
 * descriptor.
 */
using System;
using System.ComponentModel;

namespace MELDADEX.APP.BO
{
    public interface IActionManager
    {
        object Select(IBusinessContext contex, Type type, object query, object rec, string key, string param);

        object Get(IBusinessContext contex, Type type, string key, string param);

        object Post(IBusinessContext contex, Type type, object rec, string key, string param);

        object PostAsync(IBusinessContext contex, Type type, object rec, object query, string param, BackgroundWorker worker);

        void Close();

        ServerDescriptor GetDescriptor();
    }
}
