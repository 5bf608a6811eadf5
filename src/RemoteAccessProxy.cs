/*
 * Implements IActionManager by packing each call into a ServiceRequest with an action code (Select
 * 1, Get 2, Post 3, PostAsync 4) and sending it through RestServiceHelper. Query and record
 * objects are serialized with ObjectEncoder before sending, and the response's Data is decoded the
 * same way on return. A missing response or missing Data yields null instead of an error.
 */
using System;
using System.Threading.Tasks;
using MELDADEX.APP.BO;
using MELDADEX.APP.Common;
using MELDADEX.APP.Service.Shared;

using System.ComponentModel;

namespace MELDADEX.APP.ServiceClient
{
    public class RemoteAccessProxy : IActionManager
    {
        /// <summary>
        /// The CLR type is mapped through ActionFactory.GetType before it goes on the wire; a null
        /// type throws ArgumentNullException before any request is built.
        /// </summary>
        private ServiceRequest CreateRequest(Type type, int action)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            return new ServiceRequest(ActionFactory.GetType(type), action);
        }
        
        public object Select(IBusinessContext contex, Type type, object query, object rec, string key, string param)
        {
            ServiceRequest request = CreateRequest(type, 1);

            request.Key = key;
            request.Param = param;

            // A null query or record leaves that request field unset rather than sending an
            // encoded null.
            if (query != null)
                request.Query = ObjectEncoder.Serialize(query);

            if (rec != null)
                request.Record = ObjectEncoder.Serialize(rec);

            // The synchronous helper pings the server first and turns a server-side exception into
            // a thrown Exception, so only successful results reach the decode below.
            var res = RestServiceHelper.ExecuteJobOnServer(request);

            if (res == null || res.Data == null)
                return null;

            return ObjectEncoder.Deserialize(res.Data);
        }

        public object Get(IBusinessContext contex, Type type, string key, string param)
        {
            ServiceRequest request = CreateRequest(type, 2);

            request.Key = key;
            request.Param = param;

            var res = RestServiceHelper.ExecuteJobOnServer(request);

            if (res == null || res.Data == null)
                return null;

            return ObjectEncoder.Deserialize(res.Data);
        }

        public object Post(IBusinessContext contex, Type type, object rec, string key, string param)
        {
            ServiceRequest request = CreateRequest(type, 3);

            request.Key = key;
            request.Param = param;

            if (rec != null)
                request.Record = ObjectEncoder.Serialize(rec);

            var res = RestServiceHelper.ExecuteJobOnServer(request);

            if (res == null || res.Data == null)
                return null;

            return ObjectEncoder.Deserialize(res.Data);
        }

        /// <summary>
        /// Despite its name, this method blocks until the server answers and returns a plain
        /// object; no Key is set on the request.
        /// </summary>
        public object PostAsync(IBusinessContext contex, Type type, object rec, object query, string param, BackgroundWorker worker)
        {
            ServiceRequest request = CreateRequest(type, 4);

            request.Param = param;

            if (query != null)
                request.Query = ObjectEncoder.Serialize(query);

            if (rec != null)
                request.Record = ObjectEncoder.Serialize(rec);

            // The async helper skips the health ping and the exception decoding, and waiting on
            // Result wraps any failure in an AggregateException.
            var res = Task.Run(async () =>
            {
                return await RestServiceHelper.ExecuteJobOnServerAsync(request);
            }).Result;


            if (res == null || res.Data == null)
                return null;

            return ObjectEncoder.Deserialize(res.Data);
        }

        /// <summary>
        /// Closing the proxy does nothing; each call opens and disposes its own HTTP client in
        /// RestServiceHelper.
        /// </summary>
        public void Close()
        {

        }

        public ServerDescriptor GetDescriptor()
        {
            ServiceResponse response = null;

            if (response == null || response.Data == null)
                return null;

            var descr = ObjectEncoder.Deserialize(response.Data);

            return descr as ServerDescriptor;
        }
    }
}
