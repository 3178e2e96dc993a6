/*
 * Checks that an exception thrown by the data logger inside the actor system ends up as an Error
 * event on the log4net logger named General, captured by a MemoryAppender.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using RisDataLog.Interfaces;
using Xunit;

namespace RisDataLog.Tests
{
    public class AkkaLogTests
    {
        [Fact]
        public void ActorSystemErrorsReachTheGeneralLogger()
        {
            var appender = new MemoryAppender();
            BasicConfigurator.Configure(log4net.LogManager.GetRepository(typeof(AkkaLogTests).Assembly), appender);
            IRisDataLog<string> log = new RisDataLog<string>(new FailingLogger());

            log.Log("a");

            // The actor system logs the failure asynchronously, so this polls for up to ten
            // seconds.
            Assert.True(SpinWait.SpinUntil(() => appender.GetEvents().Any(e => e.LoggerName == "General" && e.Level == Level.Error
                && e.RenderedMessage.Contains("log failed")), TimeSpan.FromSeconds(10)));
        }

        private class FailingLogger : IDataLogger<string>
        {
            public bool IsEnabled => true;

            public void Log(string item) => throw new InvalidOperationException("log failed");

            public Task<bool> FlushLogToDB() => Task.FromResult(false);
        }
    }
}
