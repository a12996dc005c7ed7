/*
 * Declares the logging contract: a boolean flag for each of five levels, and for each level a
 * plain message, a message with an exception, and a composite format with its arguments.
 */
using System;

namespace PriteTix.Framework.Util.Logging
{
    /// <summary>
    /// Interface de journalisation : un drapeau par niveau et trois façons d'écrire à chaque niveau.
    /// </summary>
    public interface ILogging
    {
        /// <summary>
        /// The tests expect that setting a flag to false drops only that level, in all three forms,
        /// until it is set back to true.
        /// </summary>
        bool DEBUG { get; set; }
        bool INFO { get; set; }
        bool WARN { get; set; }
        bool ERROR { get; set; }
        bool FATAL { get; set; }

        void Debug(string msg);
        void Debug(string msg, Exception e);
        /// <summary>
        /// "{0} of {1}" with 3 and 5 renders as "3 of 5" in the tests.
        /// </summary>
        void Debug(string format, object[] obj);

        void Info(string msg);
        void Info(string msg, Exception e);
        void Info(string format, object[] obj);

        void Warn(string msg);
        void Warn(string msg, Exception e);
        void Warn(string format, object[] obj);

        void Error(string msg);
        void Error(string msg, Exception e);
        void Error(string format, object[] obj);

        void Fatal(string msg);
        void Fatal(string msg, Exception e);
        void Fatal(string format, object[] obj);
    }
}
