/*
 * Checks the log4net-backed ILogging implementation by capturing its events in memory. The
 * constructor resets log4net's global configuration and attaches a fresh MemoryAppender, so no
 * test sees events from an earlier one. Each test calls the wrapper and then checks the logger
 * name, level, rendered message and exception of the captured events. One test writes a temporary
 * XML configuration and checks that the file constructor uses that file's appenders and root level
 * instead. A theory sets each level flag by name through reflection.
 */
using System;
using System.IO;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Xunit;

namespace PriteTix.Framework.Util.Logging.Tests
{
    // log4net's configuration is process-wide: xunit runs the tests of one class one at a time.
    public class LoggingWithLog4netTests
    {
        /// <summary>
        /// Shared so that Assert.Same can check the event carries this exact instance.
        /// </summary>
        private static readonly Exception Boom = new InvalidOperationException("boom");
        private static readonly object[] Args = { 3, 5 };
        /// <summary>
        /// Listed in the same order the tests call the levels, because Assert.Equal compares the
        /// sequences in order.
        /// </summary>
        private static readonly Level[] EveryLevel = new[] { Level.Debug, Level.Info, Level.Warn, Level.Error, Level.Fatal };

        private readonly MemoryAppender memory = new MemoryAppender();

        public LoggingWithLog4netTests()
        {
            // Resetting first removes the previous test's appender. The root then sends every
            // logger's events, Debug included, to this memory appender.
            LogManager.ResetConfiguration();
            BasicConfigurator.Configure(memory);
        }

        private Level[] Levels()
        {
            // PopAllEvents also clears the buffer, so a second call sees only the events written
            // after the first.
            return memory.PopAllEvents().Select(e => e.Level).ToArray();
        }

        [Fact]
        public void DefaultConstructorWritesToTheDefaultLogger()
        {
            ILogging log = new LoggingWithLog4net();
            log.Info("hello");

            LoggingEvent written = Assert.Single(memory.GetEvents());
            Assert.Equal("Default", written.LoggerName);
            Assert.Equal("hello", written.RenderedMessage);
        }

        [Fact]
        public void NamedConstructorWritesToTheNamedLogger()
        {
            ILogging log = new LoggingWithLog4net("Billing");
            log.Info("hello");

            Assert.Equal("Billing", Assert.Single(memory.GetEvents()).LoggerName);
        }

        [Fact]
        public void FileConstructorTakesAppendersAndLevelFromTheRelativeFile()
        {
            // A unique relative name avoids clashing with other files in the working directory.
            string name = "log4net-test-" + Guid.NewGuid() + ".xml";
            File.WriteAllText(name, "<log4net><appender name=\"FromFile\" type=\"log4net.Appender.MemoryAppender\" />"
                + "<root><level value=\"WARN\" /><appender-ref ref=\"FromFile\" /></root></log4net>");
            try
            {
                ILogging log = new LoggingWithLog4net(name, "Orders");
                log.Info("below the configured level");
                log.Warn("written");

                // The file's appender is found by name. The basic memory appender must stay empty,
                // and Info must be dropped by the WARN root level.
                MemoryAppender fromFile = (MemoryAppender)LogManager.GetRepository().GetAppenders().Single(a => a.Name == "FromFile");
                LoggingEvent written = Assert.Single(fromFile.GetEvents());
                Assert.Equal("Orders", written.LoggerName);
                Assert.Equal("written", written.RenderedMessage);
                Assert.Empty(memory.GetEvents());
            }
            finally
            {
                // Runs even when an assertion fails, so no temporary file is left behind.
                File.Delete(name);
            }
        }

        [Fact]
        public void EachLevelWritesAtItsOwnLevel()
        {
            ILogging log = new LoggingWithLog4net("Levels");
            log.Debug("m");
            log.Info("m");
            log.Warn("m");
            log.Error("m");
            log.Fatal("m");

            Assert.Equal(EveryLevel, Levels());
        }

        [Fact]
        public void ExceptionIsHandedOnAtEachLevel()
        {
            ILogging log = new LoggingWithLog4net("Exceptions");
            log.Debug("m", Boom);
            log.Info("m", Boom);
            log.Warn("m", Boom);
            log.Error("m", Boom);
            log.Fatal("m", Boom);

            LoggingEvent[] written = memory.GetEvents();
            Assert.Equal(EveryLevel, written.Select(e => e.Level));
            Assert.All(written, e => Assert.Same(Boom, e.ExceptionObject));
        }

        [Fact]
        public void FormatIsAppliedAtEachLevel()
        {
            ILogging log = new LoggingWithLog4net("Formats");
            log.Debug("{0} of {1}", Args);
            log.Info("{0} of {1}", Args);
            log.Warn("{0} of {1}", Args);
            log.Error("{0} of {1}", Args);
            log.Fatal("{0} of {1}", Args);

            LoggingEvent[] written = memory.GetEvents();
            Assert.Equal(EveryLevel, written.Select(e => e.Level));
            Assert.All(written, e => Assert.Equal("3 of 5", e.RenderedMessage));
        }

        [Theory]
        [InlineData("DEBUG")]
        [InlineData("INFO")]
        [InlineData("WARN")]
        [InlineData("ERROR")]
        [InlineData("FATAL")]
        public void FlagOffStopsOnlyItsOwnLevelInEveryFormUntilTurnedBackOn(string flag)
        {
            ILogging log = new LoggingWithLog4net("Flags");
            // LevelMap turns a flag name such as "WARN" into Level.Warn.
            Level level = LogManager.GetRepository().LevelMap[flag];

            // The property names match the InlineData strings, so one theory covers all five
            // flags.
            typeof(ILogging).GetProperty(flag).SetValue(log, false);
            WriteEveryForm(log);
            Level[] written = Levels();
            // 15 writes minus the 3 forms of the disabled level leaves 12.
            Assert.Equal(12, written.Length);
            Assert.DoesNotContain(level, written);

            typeof(ILogging).GetProperty(flag).SetValue(log, true);
            WriteEveryForm(log);
            // Only the second batch is left, because the first call to Levels already cleared the
            // first. Exactly three events at this level means each form works again.
            Assert.Equal(3, Levels().Count(l => l == level));
        }

        /// <summary>
        /// Makes 15 calls: every level in all three forms, with the same message order for each
        /// level.
        /// </summary>
        private static void WriteEveryForm(ILogging log)
        {
            log.Debug("m"); log.Debug("m", Boom); log.Debug("{0}", Args);
            log.Info("m"); log.Info("m", Boom); log.Info("{0}", Args);
            log.Warn("m"); log.Warn("m", Boom); log.Warn("{0}", Args);
            log.Error("m"); log.Error("m", Boom); log.Error("{0}", Args);
            log.Fatal("m"); log.Fatal("m", Boom); log.Fatal("{0}", Args);
        }
    }
}
