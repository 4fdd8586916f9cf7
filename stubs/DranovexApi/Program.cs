// Stand-in for the product's backend (not served here): a small working replacement, an ASP.NET Core minimal API
// on 127.0.0.1 (port from --urls, default 5080), state in memory seeded from seed/*.json.
// Routes are mounted under the path of the app's API base URL: DRANOVEX_API_PREFIX, else the path of
// DRANOVEX_API_URL, else "/api" (the app's configured bases end in "/api/").
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace DranovexApi
{
    public static class Backend
    {
        public static string Prefix()
        {
            var prefix = Environment.GetEnvironmentVariable("DRANOVEX_API_PREFIX");
            if (prefix == null && Uri.TryCreate(Environment.GetEnvironmentVariable("DRANOVEX_API_URL"), UriKind.Absolute, out var url)) prefix = url.AbsolutePath;
            return "/" + (prefix ?? "/api").Trim('/');
        }

        // Tests start it with args { "--urls", "http://127.0.0.1:0" } and read app.Urls after StartAsync.
        public static WebApplication Create(string[] args, string seedDir = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5080");
            builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            var store = new Store(seedDir ?? Environment.GetEnvironmentVariable("DRANOVEX_SEED") ?? Path.Combine(AppContext.BaseDirectory, "seed"));
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            var prefix = Prefix();
            var quiet = Environment.GetEnvironmentVariable("DRANOVEX_API_QUIET") == "1";
            app.Use(async (c, next) =>
            {
                store.PublicBase = $"{c.Request.Scheme}://{c.Request.Host}{prefix.TrimEnd('/')}/";
                await next();
                var line = $"{c.Request.Method} {c.Request.Path}{c.Request.QueryString} -> {c.Response.StatusCode}";
                lock (store.Requests) store.Requests.Add(line);
                if (!quiet) Console.WriteLine(line);
            });
            Routes.Map(app.MapGroup(prefix), store);
            // UsernamePasswordAuthentication posts to the absolute "/api/auth/login", whatever the base path.
            if (prefix != "/api") Routes.Map(app.MapGroup("/api"), store);
            app.MapFallback((HttpContext c) => Routes.Error(404, 0, $"No route {c.Request.Method} {c.Request.Path}"));
            return app;
        }
    }

    static class Program
    {
        static void Main(string[] args) => Backend.Create(args).Run();
    }
}
