/*
 * Sends records to a root actor in an actor system created on first use and configured to route
 * Akka's own log events to AkkaLog. Logging does nothing while the logger is disabled; a flush
 * asks the actor and returns the success flag from its reply.
 */
using Akka.Actor;
using RisDataLog.Actors;
using RisDataLog.Commands;
using RisDataLog.Events;
using RisDataLog.Interfaces;
using System;
using System.Threading.Tasks;

namespace RisDataLog
{
    public class RisDataLog<T> : IRisDataLog<T>
    {
        public RisDataLog(IDataLogger<T> logger)
        {
            _logger = logger;
            _dataLogRootActor = new Lazy<IActorRef>(() => _system.Value.ActorOf(Props.Create(() => new DataLogRootActor<T>(logger))));
        }

        void IRisDataLog<T>.Log(T item)
        {
            // The root actor, and with it the actor system, is created only by the first enabled
            // log call.
            if (_logger.IsEnabled) _dataLogRootActor.Value.Tell(new LogItem<T>(item));
        }

        bool IRisDataLog<T>.IsEnabled => _logger.IsEnabled;

        Task<bool> IRisDataLog<T>.Flush()
        {
            // If nothing was ever logged the actor does not exist, so the flush reports success
            // without creating it.
            if (_dataLogRootActor.IsValueCreated)
            {
                return _dataLogRootActor.Value.Ask<DoneFlushLogItems>(new FlushLogItems()).ContinueWith(res =>
                        {
                            return res.Result.Success;
                        });
            }
            else
                return Task.FromResult(true);
        }

        private static Lazy<ActorSystem> _system = new Lazy<ActorSystem>(() => ActorSystem.Create("RisDataLogActorSystem", Akka.Configuration.ConfigurationFactory.ParseString("akka.loggers = [\"RisDataLog.Log.AkkaLog, RisDataLog\"]").WithFallback(Akka.Configuration.ConfigurationFactory.Load())));
        private IDataLogger<T> _logger;
        private Lazy<IActorRef> _dataLogRootActor;
    }
}
