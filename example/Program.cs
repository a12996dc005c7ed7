/*
 * Builds the logger from either two command-line arguments or none, writes each level and each
 * message form, then turns the WARN flag off so one warning is dropped and turns it back on.
 */
using System;
using PriteTix.Framework.Util.Logging;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Sans argument : log4net lit le fichier de configuration de l'application (App.config).
            ILogging log = args.Length == 2 ? new LoggingWithLog4net(args[0], args[1]) : new LoggingWithLog4net();

            log.Debug("debug message");
            log.Info("info message");
            log.Warn("warn message");
            log.Error("error message");
            log.Fatal("fatal message");
            // With 3 and 5, this renders as "3 of 5".
            log.Info("{0} of {1}", new object[] { 3, 5 });
            log.Error("message with an exception", new InvalidOperationException("example failure"));

            log.WARN = false;
            log.Warn("this warning is not written");
            log.WARN = true;
            log.Warn("warn is on again");
        }
    }
}
