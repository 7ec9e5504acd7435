/*
 * Entry point: sends Serilog output to a file and to the debug output, lets Velopack run its
 * install handling with logs routed through Serilog, and then runs the WPF app until it shuts
 * down.
 */
using Microsoft.Extensions.Logging;
using Serilog;
using System;
using Velopack;

namespace WorkIndicator;

static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        // The log file is limited to 1,073,741,824 bytes, which is 1 GiB.
        Log.Logger = new LoggerConfiguration()
            .WriteTo.File("log.txt", fileSizeLimitBytes: 1_073_741_824)
            .WriteTo.Debug(outputTemplate: "{Timestamp:u} [{Level}] ({SourceContext}) {Message}{NewLine}{Exception}")
            .CreateLogger();
        Log.Logger.Information("Start");

        ILoggerFactory loggerFactory = new LoggerFactory().AddSerilog(Log.Logger);

        // Runs before the WPF application is created.
        VelopackApp.Build()
            .SetLogger(new VelopackLogger(loggerFactory.CreateLogger("Install")))
            .Run();

        var app = new App();
        app.InitializeComponent();
        app.Run();

        Log.Logger.Information("End");
    }
}
