using System;
using System.Linq;
using MELDADEX.APP.Core.Shared;
using Microsoft.AspNetCore.Builder;

namespace ServiceClient.Tests
{
    /// <summary>
    /// Starts the stand-in central server in-process on a free loopback port and points the
    /// configuration at it.
    /// </summary>
    public class CentralServerFixture : IDisposable
    {
        private WebApplication _server;
        private string _url;

        public CentralServerFixture()
        {
            _server = CentralServer.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });
            _server.StartAsync().GetAwaiter().GetResult();
            _url = _server.Urls.First();
            ApplicationSession.Configuration.CentralServerURL = _url;
        }

        public string Url
        {
            get { return _url; }
        }

        public void Dispose()
        {
            _server.StopAsync().GetAwaiter().GetResult();
        }
    }
}
