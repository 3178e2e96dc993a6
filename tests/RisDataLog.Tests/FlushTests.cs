/*
 * Runs RisDataLog with PerformanceDataLogger against the RisServicesStandIn HTTP listener. The
 * tests check three things: flushed records arrive stamped with the machine's full name, a failed
 * send keeps its records for the next flush, and a disabled logger sends nothing. Each test points
 * RIS_SERVICES_URL at a free local port before it flushes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using RisDataLog.Interfaces;
using RisServices.Models;
using RisServices.StandIn;
using Velneto.RISr2.Lib.util;
using Xunit;

namespace RisDataLog.Tests
{
    /// <summary>
    /// Every test that sets RIS_SERVICES_URL stays in this class, so that none runs at the same time.
    /// </summary>
    public class FlushTests
    {
        [Fact]
        public async Task LoggedRecordsAreStampedAndSentOnFlush()
        {
            using var standIn = new RisServicesStandIn(PointServicesAtFreePort());
            var log = NewLog(true);
            for (var i = 0; i < 3; i++)
                log.Log(new RisPerformanceLog { PerformedOnWorkstation = "set by caller" });

            Assert.True(await log.Flush());
            Assert.Equal(3, standIn.Records.Count);
            Assert.All(standIn.Records, r => Assert.Equal(EnvironmentHelper.GetFullComputerName(), r.GetProperty("performedOnWorkstation").GetString()));
            // Once the batch has been sent and nothing new has been logged, a further flush
            // returns false.
            Assert.False(await log.Flush());
        }

        [Fact]
        public async Task FailedSendKeepsTheBatch()
        {
            var prefix = PointServicesAtFreePort();
            var log = NewLog(true);
            log.Log(new RisPerformanceLog());
            log.Log(new RisPerformanceLog());
            // Nothing is listening on the port yet, so the send fails and both records must stay
            // queued.
            Assert.False(await log.Flush());

            using var standIn = new RisServicesStandIn(prefix);
            Assert.True(await log.Flush());
            Assert.Equal(2, standIn.Records.Count);
        }

        [Fact]
        public async Task DisabledLoggerLogsNothing()
        {
            using var standIn = new RisServicesStandIn(PointServicesAtFreePort());
            var log = NewLog(false);
            log.Log(new RisPerformanceLog());

            Assert.False(log.IsEnabled);
            // Flush still reports true for a disabled logger, even though nothing is sent.
            Assert.True(await log.Flush());
            Assert.Empty(standIn.Records);
        }

        private static IRisDataLog<RisPerformanceLog> NewLog(bool enabled) =>
            new RisDataLog<RisPerformanceLog>(new PerformanceDataLogger<RisPerformanceLog>(enabled));

        private static string PointServicesAtFreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var prefix = $"http://localhost:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            Environment.SetEnvironmentVariable("RIS_SERVICES_URL", prefix);
            return prefix;
        }
    }
}
