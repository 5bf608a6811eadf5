/*
 * Console walk-through of the remote client. It takes the server address from the first argument
 * and posts three customer records under fixed keys. It reads one back, selects by city, posts one
 * more without a key and prints the message of a failing read. It then probes server health, the
 * ping query and the e-mail settings.
 */
using System;
using System.Collections;
using MELDADEX.APP.BO;
using MELDADEX.APP.Core.Shared;
using MELDADEX.APP.ServiceClient;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // With no arguments, args[0] throws before anything is sent.
            ApplicationSession.Configuration.CentralServerURL = args[0];

            var context = new RemoteAccessContext(new ContextAccessManager(), new RemoteAccessProxy());
            var proxy = context.Proxy;

            Console.WriteLine("Post: " + proxy.Post(context, typeof(Customer), new Customer { Name = "Ada", City = "London" }, "1", null));
            Console.WriteLine("Post: " + proxy.Post(context, typeof(Customer), new Customer { Name = "Alan", City = "Manchester" }, "2", null));
            Console.WriteLine("Post: " + proxy.Post(context, typeof(Customer), new Customer { Name = "Grace", City = "London" }, "3", null));
            Console.WriteLine("Get 2: " + proxy.Get(context, typeof(Customer), "2", null));

            // The query object sets only City; the result is cast to IList so the matching records
            // can be enumerated.
            foreach (var customer in (IList)proxy.Select(context, typeof(Customer), new Customer { City = "London" }, null, null, null))
                Console.WriteLine("Select City = London: " + customer);

            Console.WriteLine("PostAsync: " + proxy.PostAsync(context, typeof(Customer), new Customer { Name = "Linus", City = "Helsinki" }, null, null, null));

            try
            {
                // No record was posted under key 99, so this call is meant to land in the catch
                // below.
                proxy.Get(context, typeof(Customer), "99", null);
            }
            catch (Exception e)
            {
                Console.WriteLine("Get 99: " + e.Message);
            }

            Console.WriteLine("CheckServerHealth: " + RestServiceHelper.CheckServerHealth());
            // Result blocks until the asynchronous call has finished.
            Console.WriteLine("QueryApi(ping): " + RestServiceHelper.QueryApi("ping").Result);
            Console.WriteLine("GetEmailSettings: " + RestServiceHelper.GetEmailSettings().Result);
        }
    }
}
