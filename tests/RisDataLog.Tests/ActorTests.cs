/*
 * Tests the actor pipeline behind RisDataLog with a RecordingLogger that counts FlushLogToDB calls
 * and returns a task the test completes through Send, so a send can be held open. The TestKit uses
 * TestScheduler, so the timer fires only when a test advances virtual time. The tests cover three
 * cases: records logged while a send is pending, many flushes in a row, and the periodic timer
 * flush.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Akka.Actor;
using Akka.TestKit;
using Akka.TestKit.Xunit2;
using RisDataLog.Actors;
using RisDataLog.Commands;
using RisDataLog.Interfaces;
using Xunit;

namespace RisDataLog.Tests
{
    public class ActorTests : TestKit
    {
        public ActorTests()
            : base("akka.scheduler.implementation = \"Akka.TestKit.TestScheduler, Akka.TestKit\"")
        {
        }

        [Fact]
        public async Task RecordsLoggedDuringASendAreLoggedAfterItInOrder()
        {
            var logger = new RecordingLogger();
            IRisDataLog<string> log = new RisDataLog<string>(logger);
            log.Log("a");
            // Send is not completed yet, so this flush stays pending and the send stays open.
            var flush = log.Flush();
            AwaitCondition(() => logger.Flushes == 1);
            log.Log("b");
            // A flush asked for during the send waits for it, and then sends what was logged meanwhile.
            var flushDuringSend = log.Flush();
            log.Log("c");
            // This gives time in which b and c would reach the logger if the actor did not hold
            // them while the send is pending.
            await Task.Delay(300);
            Assert.Equal(new[] { "a" }, logger.Logged);

            logger.Send.SetResult(true);
            Assert.True(await flush);
            Assert.True(await flushDuringSend.WaitAsync(TimeSpan.FromSeconds(5)));
            // Exactly one more FlushLogToDB call follows the first: the flush asked for during the
            // send sends b and c together.
            Assert.Equal(2, logger.Flushes);
            AwaitAssert(() => Assert.Equal(new[] { "a", "b", "c" }, logger.Logged));
        }

        [Fact]
        public async Task EachFlushRightAfterAnotherIsAnswered()
        {
            var logger = new RecordingLogger();
            // Send is completed up front, so every FlushLogToDB answers true at once.
            logger.Send.SetResult(true);
            IRisDataLog<string> log = new RisDataLog<string>(logger);
            log.Log("a");
            // Thirty thousand back-to-back flushes, each with a five-second limit, check that no
            // flush request goes unanswered when it arrives just as the previous one ends.
            for (var i = 0; i < 30000; i++)
                Assert.True(await log.Flush().WaitAsync(TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void TimerFlushesEveryFiveMinutes()
        {
            var logger = new RecordingLogger();
            logger.Send.SetResult(true);
            // The root actor is created directly rather than through RisDataLog, so the test
            // drives it with LogItem messages and the virtual clock.
            var root = Sys.ActorOf(Props.Create(() => new DataLogRootActor<string>(logger)));
            var scheduler = (TestScheduler)Sys.Scheduler;
            root.Tell(new LogItem<string>("a"));
            AwaitCondition(() => logger.Logged.Count == 1);

            // Advancing the TestScheduler clock by five minutes fires the scheduled flush without
            // any real waiting.
            scheduler.Advance(TimeSpan.FromMinutes(5));
            AwaitCondition(() => logger.Flushes == 1);
            // A record logged now comes through only once the actor is back in Ready.
            root.Tell(new LogItem<string>("b"));
            AwaitCondition(() => logger.Logged.Count == 2);

            // A second advance shows that the timer repeats rather than firing once.
            scheduler.Advance(TimeSpan.FromMinutes(5));
            AwaitCondition(() => logger.Flushes == 2);
        }

        private class RecordingLogger : IDataLogger<string>
        {
            public ConcurrentQueue<string> Logged { get; } = new ConcurrentQueue<string>();
            /// <summary>
            /// Every FlushLogToDB returns this same task, so completing it releases all pending
            /// sends at once.
            /// </summary>
            public TaskCompletionSource<bool> Send { get; } = new TaskCompletionSource<bool>();
            public int Flushes => _flushes;
            public bool IsEnabled => true;

            public void Log(string item) => Logged.Enqueue(item);

            public Task<bool> FlushLogToDB()
            {
                // Interlocked is used because the actor increments this counter while the test
                // thread reads it.
                Interlocked.Increment(ref _flushes);
                return Send.Task;
            }

            private int _flushes;
        }
    }
}
