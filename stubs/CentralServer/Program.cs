// Stand-in for the central server: serves only what RestServiceHelper calls (ping, the e-mail
// settings and the request executor), with records kept in memory by RecordStore.
using System;
using System.IO;
using MELDADEX.APP.Service.Shared;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace CentralServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        public static WebApplication Create(string[] args)
        {
            var app = WebApplication.Create(args);
            var store = new RecordStore();
            string emailSettings = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "emailsettings.json"));

            app.MapGet("/api/ping", () => "pong");
            app.MapGet("/api/GetEmailSettings", () => emailSettings);
            app.MapPost("/api/Extension/RMHCAR/Exec/", async (HttpRequest http) =>
            {
                // The body is the request JSON between quotes, unescaped.
                string body = await new StreamReader(http.Body).ReadToEndAsync();
                var request = JsonConvert.DeserializeObject<ServiceRequest>(body[1..^1]);
                var response = new ServiceResponse { Data = store.Execute(request) };

                return Results.Text(JsonConvert.SerializeObject(response), "application/json");
            });

            return app;
        }
    }
}
