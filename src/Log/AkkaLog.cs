/*
 * Receives Akka log events and writes each at its level to the cached General logger, and answers
 * InitializeLogger with LoggerInitialized as Akka's logger startup expects.
 */
using Akka.Actor;
using Akka.Event;
using Velneto.RISr2.Lib.LogWriter;
using log4net;

namespace RisDataLog.Log
{
    public class AkkaLog : ReceiveActor
    {
        public AkkaLog()
        {
            Receive<Debug>(e => _logger.Debug(e));
            Receive<Info>(e => _logger.Info(e));
            Receive<Warning>(e => _logger.Warn(e));
            Receive<Error>(e => _logger.Error(e, e.Cause));
            Receive<InitializeLogger>(_ => Sender.Tell(new LoggerInitialized()));
        }

        private static ILog _logger => Velneto.RISr2.Lib.LogWriter.LogManager.GetCachedLogger("General");
    }
}
