// Stand-in for a printer on the network or on USB. It serves the files of a data folder as the printer's
// resources: GET /cdm/<path> answers data/cdm/<path>.json (CDM, JSON, sent chunked); GET /DevMgmt/<path>,
// /IoMgmt/<path>, /Utilities/<path> and /FirmwareUpdate/<path> answer the file of that path under data, with
// ".xml" added when the path has no extension (LEDM, XML, sent with Content-Length); anything else is 404.
// POST /cdm/oauth2/v1/token answers an access token for the user and password in data/credentials.json, 401 for
// others; the paths listed under "bearer_resources" in credentials.json (none in the sample) answer 401 to a
// request without "Authorization: Bearer <access_token>".
// It listens on 127.0.0.1 over HTTPS with the self-signed certificate cert.pem/key.pem (for 127.0.0.1) and the
// same over plain HTTP on a second port, the one the USB stand-in writes its requests to.
// Run: dotnet run --project stubs/Printer -- [--data <folder>] [--https-port <port>] [--http-port <port>]
// Defaults: the data folder beside the program, HTTPS port 18443, HTTP port 18080.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace Stubs.Printer
{
    public static class PrinterStandIn
    {
        private static void Main(string[] args)
        {
            IConfiguration options = new ConfigurationBuilder().AddCommandLine(args).Build();
            string dataFolder = Path.GetFullPath(options["data"] ?? Path.Combine(AppContext.BaseDirectory, "data"));
            int httpsPort = int.Parse(options["https-port"] ?? "18443"), httpPort = int.Parse(options["http-port"] ?? "18080");
            using WebApplication printer = Start(dataFolder, httpsPort, httpPort);
            Console.WriteLine("Printer stand-in: https://127.0.0.1:" + httpsPort + ", http://127.0.0.1:" + httpPort + ", data " + dataFolder);
            printer.WaitForShutdown();
        }

        /// <summary>Starts the printer on 127.0.0.1 and returns it running; stop it by disposing it.</summary>
        public static WebApplication Start(string dataFolder, int httpsPort, int httpPort)
        {
            X509Certificate2 certificate = X509Certificate2.CreateFromPemFile(
                Path.Combine(AppContext.BaseDirectory, "cert.pem"), Path.Combine(AppContext.BaseDirectory, "key.pem"));
            WebApplicationBuilder builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions());
            builder.WebHost.UseKestrelCore().ConfigureKestrel(kestrel =>
            {
                kestrel.Listen(IPAddress.Loopback, httpsPort, listen => listen.UseHttps(certificate));
                kestrel.Listen(IPAddress.Loopback, httpPort);
            });
            WebApplication printer = builder.Build();
            printer.Run(context => Answer(context, dataFolder));
            printer.StartAsync().GetAwaiter().GetResult();
            return printer;
        }

        private static async Task Answer(HttpContext context, string dataFolder)
        {
            string path = context.Request.Path.Value;
            JsonElement credentials = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataFolder, "credentials.json"))).RootElement;
            if (HttpMethods.IsPost(context.Request.Method) && path == "/cdm/oauth2/v1/token")
            {
                JsonElement request = (await JsonDocument.ParseAsync(context.Request.Body)).RootElement;
                if (Text(request, "username") != Text(credentials, "username") || Text(request, "password") != Text(credentials, "password"))
                {
                    context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                    return;
                }
                context.Response.ContentType = "application/json";
                await context.Response.WriteAsync(JsonSerializer.Serialize(new { access_token = Text(credentials, "access_token"), token_type = "Bearer" }));
                return;
            }

            if (credentials.TryGetProperty("bearer_resources", out JsonElement guarded) && guarded.EnumerateArray().Any(resource => resource.GetString() == path)
                && context.Request.Headers.Authorization != "Bearer " + Text(credentials, "access_token"))
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }

            string file = Path.Combine(dataFolder, path.TrimStart('/'));
            if (path.StartsWith("/cdm/"))
            {
                file += ".json";
            }
            else if (!path.StartsWith("/DevMgmt/") && !path.StartsWith("/IoMgmt/") && !path.StartsWith("/Utilities/") && !path.StartsWith("/FirmwareUpdate/"))
            {
                file = null;
            }
            else if (!Path.HasExtension(file))
            {
                file += ".xml";
            }
            if (!HttpMethods.IsGet(context.Request.Method) || file == null || !File.Exists(file))
            {
                context.Response.StatusCode = StatusCodes.Status404NotFound;
                return;
            }
            byte[] body = await File.ReadAllBytesAsync(file);
            if (file.EndsWith(".json"))
            {
                context.Response.ContentType = "application/json";
            }
            else
            {
                context.Response.ContentType = "text/xml";
                context.Response.ContentLength = body.Length;
            }
            await context.Response.Body.WriteAsync(body);
        }

        private static string Text(JsonElement json, string name)
        {
            return json.ValueKind == JsonValueKind.Object && json.TryGetProperty(name, out JsonElement value) ? value.ToString() : null;
        }
    }
}
