/*
 * Wraps a log4net logger behind ILogging. Each constructor first runs log4net's XML configuration
 * and then fetches a named logger. Every logging call passes through two filters: one of five
 * boolean switches, which all start true, and then log4net's own level threshold. A message is
 * written only when both allow it. Each forwarded call runs under a lock on the shared logger
 * object, so calls made through one wrapper instance never run at the same time.
 */
using System;
using System.IO;


namespace PriteTix.Framework.Util.Logging
{
    public class LoggingWithLog4net: ILogging
    {          
        /// <summary>
        /// The logger is assigned once in a constructor and also serves as the lock object for
        /// every logging call.
        /// </summary>
        private readonly log4net.ILog log;

        /// <summary>
        /// These switches are this wrapper's own filters; log4net's configured level still applies
        /// when a switch is true.
        /// </summary>
        private bool debug = true;
        private bool info = true;
        private bool warn = true;
        private bool error = true;
        private bool fatal = true;

        public LoggingWithLog4net()
        {
            // With no argument, log4net reads its section from the application's configuration
            // file. This reconfiguration happens every time a wrapper is created.
            log4net.Config.XmlConfigurator.Configure();
            log = log4net.LogManager.GetLogger("Default");
        }

        public LoggingWithLog4net(string clefLogging)
        {
            log4net.Config.XmlConfigurator.Configure();
            // log4net returns the logger registered under this name, so wrappers built with the
            // same name write through the same named logger.
            log = log4net.LogManager.GetLogger(clefLogging);
        }

        public LoggingWithLog4net(string FileConfigName, string clefLogging)
        {
            // A relative path is resolved against the current working directory, which can differ
            // from the executable's folder.
            // This replaces the process-wide log4net configuration with the given file. Loggers
            // already created by other wrappers use the new appenders from then on.
            log4net.Config.XmlConfigurator.Configure(new FileInfo(FileConfigName));
            log = log4net.LogManager.GetLogger(clefLogging);
        }     

        /// <summary>
        /// propriety que permet d'activer le mode DEBUG
        /// </summary>
        public bool DEBUG
        {
            // Setting this to false silences Debug output from this wrapper only; other wrappers
            // for the same logger keep their own switches.
            get { return this.debug; }
            set { this.debug = value; }
        }

        /// <summary>
        /// propriety que permet d'activer le mode INFO
        /// </summary>
        public bool INFO
        {
            get { return this.info; }
            set { this.info = value; }
        }

        /// <summary>
        /// propriety que permet d'activer le mode WARN
        /// </summary>
        public bool WARN
        {
            get { return this.warn; }
            set { this.warn = value; }
        }

        /// <summary>
        /// propriety que permet d'activer le mode ERROR
        /// </summary>
        public bool ERROR
        {
            get { return this.error; }
            set { this.error = value; }
        }

        /// <summary>
        /// propriety que permet d'activer le mode FATAL
        /// </summary>
        public bool FATAL
        {
            get { return this.fatal; }
            set { this.fatal = value; }
        }

        public void Debug(string msg)
        {
            // The switch is tested before taking the lock, so a disabled level skips both the lock
            // and the call into log4net.
            if (debug)
            {
                // The lock holds only for the forwarded call, so concurrent calls through this
                // wrapper reach log4net one at a time.
                lock (log)
                {
                    log.Debug(msg);
                }
            }
        }

        public void Debug(string msg, Exception e)
        {
            if (debug)
            {
                lock (log)
                {
                    log.Debug(msg, e);
                }
            }
        }

        /// <summary>
        /// The array fills the format placeholders: with format "{0} of {1}" and obj {3, 5}, the
        /// text becomes "3 of 5".
        /// </summary>
        public void Debug(string format, object[] obj)
        {
            if (debug)
            {
                lock (log)
                {
                    log.DebugFormat(format, obj);
                }
            }
        }

        public void Info(string msg)
        {
            if (info)
            {
                lock (log)
                {
                    log.Info(msg);
                }
            }
        }

        public void Info(string msg, Exception e)
        {
            if (info)
            {
                lock (log)
                {
                    log.Info(msg, e);
                }
            }
        }

        /// <summary>
        /// As with Debug, the formatting is done by log4net from the format string and the array.
        /// </summary>
        public void Info(string format, object[] obj)
        {
            if (info)
            {
                lock (log)
                {
                    log.InfoFormat(format, obj);
                }
            }
        }

        public void Warn(string msg)
        {
            if (warn)
            {
                lock (log)
                {
                    log.Warn(msg);
                }
            }
        }

        public void Warn(string msg, Exception e)
        {
            if (warn)
            {
                lock (log)
                {
                    log.Warn(msg, e);
                }
            }
        }

        public void Warn(string format, object[] obj)
        {
            if (warn)
            {
                lock (log)
                {
                    log.WarnFormat(format, obj);
                }
            }
        }

        /// <summary>
        /// The Error group checks the error switch and otherwise follows the same check, lock and
        /// forward pattern as the lower levels.
        /// </summary>
        public void Error(string msg)
        {
            if (error)
            {
                lock (log)
                {
                    log.Error(msg);
                }
            }
        }

        public void Error(string msg, Exception e)
        {
            if (error)
            {
                lock (log)
                {
                    log.Error(msg, e);
                }
            }
        }

        public void Error(string format, object[] obj)
        {
            if (error)
            {
                lock (log)
                {
                    log.ErrorFormat(format, obj);
                }
            }
        }

        /// <summary>
        /// Fatal messages are filtered by their own switch just like the other levels, so setting
        /// FATAL to false suppresses them too.
        /// </summary>
        public void Fatal(string msg)
        {
            if (fatal)
            {
                lock (log)
                {
                    log.Fatal(msg);
                }
            }
        }

        public void Fatal(string msg, Exception e)
        {
            if (fatal)
            {
                lock (log)
                {
                    log.Fatal(msg, e);
                }
            }
        }

        /// <summary>
        /// This is the last format overload, and it follows the same check-then-lock order as the
        /// others.
        /// </summary>
        public void Fatal(string format, object[] obj)
        {
            if (fatal)
            {
                lock (log)
                {
                    log.FatalFormat(format, obj);
                }
            }
        }
    }
}
