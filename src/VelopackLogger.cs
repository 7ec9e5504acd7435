using Microsoft.Extensions.Logging;
using System;
using Velopack.Logging;

namespace WorkIndicator;

/// <summary>
/// Hands Velopack's install and update messages on to an ILogger. VelopackLogLevel has the same
/// values as LogLevel.
/// </summary>
internal class VelopackLogger(ILogger logger) : IVelopackLogger
{
    public void Log(VelopackLogLevel logLevel, string? message, Exception? exception)
    {
        logger.Log((LogLevel)logLevel, exception, "{message}", message);
    }
}
