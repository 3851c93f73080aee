using System;
using System.IO;
using Serilog;

namespace Talvano.Webshop.Client.Logging
{
    /// <summary>
    /// The image uploader's log: one file a day in the Logs folder beside the working folder.
    /// </summary>
    public static class Logger
    {
        private static readonly Lazy<ILogger> _logger = new(() => new LoggerConfiguration()
            .WriteTo.File(Path.Combine(GetLogDir(), "log-.txt"), rollingInterval: RollingInterval.Day)
            .CreateLogger());

        public static ILogger GetLogger() => _logger.Value;

        public static string GetLogDir() => Directory.CreateDirectory("Logs").FullName;
    }
}
