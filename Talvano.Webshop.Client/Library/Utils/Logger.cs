/*
 * Sets up a log4net logger at Trace level that writes to the console and to log.txt, and logs
 * request bodies as JSON with password and token properties left out. The static constructor runs
 * SetConfiguration before first use, which creates the logger and attaches both appenders. Other
 * classes then use the logger field directly. LogRequest serializes on a thread-pool task, and
 * when ZipLogs is set it writes the compressed body as Base64 instead of plain JSON.
 */
using log4net;
using log4net.Appender;
using log4net.Layout;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Talvano.Webshop.Client.Library.Utils
{
    [ComVisible(false)]
    static class Logger
    {
        public static ILog logger;
        /// <summary>
        /// When true, LogRequest writes each body as Base64 of the Compressor.Compress output
        /// rather than as readable JSON.
        /// </summary>
        public static bool ZipLogs { get; set; } = false;

        static Logger()
        {
            SetConfiguration();
        }

        public static void SetConfiguration()
        {
            logger = LogManager.GetLogger(typeof(Logger));
            ((log4net.Repository.Hierarchy.Logger)logger.Logger).Level = log4net.Core.Level.Trace;
            AddConsoleAppender();
            AddFileAppender();
        }

        /// <summary>
        /// Passwords and session tokens are left out of the logged bodies.
        /// </summary>
        private static readonly JsonSerializerSettings LogSettings = new JsonSerializerSettings { ContractResolver = new SecretsLeftOutResolver() };

        private class SecretsLeftOutResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                // Matches the whole JSON property name without regard to case, so "Token" and
                // "TOKENHASH" are dropped while "accessToken" is still logged.
                property.Ignored |= property.PropertyName.ToLowerInvariant() is "password" or "token" or "tokenhash";
                return property;
            }
        }

        public static async Task LogRequest(string msg, object body)
        {            
            await Task.Run(() =>
            {
                // A null body leaves the logged line as the message followed by a single space.
                var logBody = "";
                if (body != null) {
                    logBody = ZipLogs ? Convert.ToBase64String(Compressor.Compress(JsonConvert.SerializeObject(body, LogSettings))) : JsonConvert.SerializeObject(body, LogSettings);                    
                }

                logger.Info($"{msg} {logBody}");
            });
        }

        private static void AddConsoleAppender()
        {
            var appender = new ConsoleAppender
            {
                Threshold = log4net.Core.Level.All
            };
            var hierarchyLogger = (log4net.Repository.Hierarchy.Logger)logger.Logger;
            // Console lines pad the level to five characters and the thread to six so columns
            // align, while the file layout uses no padding.
            var patternLayout = new PatternLayout
            {
                ConversionPattern = "%utcdate %-5level [%6thread]: %message%newline%exception"
            };
            patternLayout.ActivateOptions();

            appender.Name = "Console";
            appender.Layout = patternLayout;

            // log4net applies the layout and threshold only when ActivateOptions runs, so it must
            // come after the properties are set and before the appender is added.
            appender.ActivateOptions();
            hierarchyLogger.AddAppender(appender);
            // Marks the repository as configured in code, so log4net does not treat it as
            // unconfigured.
            hierarchyLogger.Repository.Configured = true;
        }

        private static void AddFileAppender()
        {
            var appender = new FileAppender
            {
                Threshold = log4net.Core.Level.All
            };
            var hierarchyLogger = (log4net.Repository.Hierarchy.Logger)logger.Logger;
            var patternLayout = new PatternLayout
            {
                ConversionPattern = "%utcdate %level %thread: %message%newline%exception"
            };
            patternLayout.ActivateOptions();

            appender.Name = "File";
            appender.Layout = patternLayout;
            // The path is relative, so the file is created in the process working directory and is
            // appended to across runs.
            appender.File = "log.txt";
            appender.AppendToFile = true;

            appender.ActivateOptions();
            hierarchyLogger.AddAppender(appender);
            hierarchyLogger.Repository.Configured = true;
        }
    }
}
