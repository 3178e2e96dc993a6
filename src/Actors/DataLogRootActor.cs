using System;
using Akka.Actor;
using RisDataLog.Commands;
using RisDataLog.Events;
using RisDataLog.Interfaces;

namespace RisDataLog.Actors
{
    public class DataLogRootActor<T> : ReceiveActor, IWithUnboundedStash
    {
        public DataLogRootActor(IDataLogger<T> logger)
        {
            _logger = logger;
            Ready();
        }
        /// <summary>
        /// control stash access
        /// </summary>
        public IStash Stash { get; set; }
        private TimeSpan SchedulerDelay => TimeSpan.FromMinutes(5);

        /// <summary>
        /// Creates the sender child and starts the repeating flush, first tick five minutes after
        /// start.
        /// </summary>
        public override void AroundPreStart()
        {
            _flushLogItemsActor = Context.ActorOf(Props.Create<FlushLogItemsActor<T>>(() => new FlushLogItemsActor<T>(_logger)));

            Context.System.Scheduler.ScheduleTellRepeatedly(SchedulerDelay, SchedulerDelay, Self, new FlushLogItems(), Self);

            base.AroundPreStart();
        }
        private void Ready()
        {

            Receive<LogItem<T>>(cmd =>
            {
                _logger.Log(cmd.Item);
            });
            Receive<FlushLogItems>(cmd =>
            {
                // While Busy, new records are stashed so the list is not changed during a send.
                Become(Busy);

                var self = Self;
                var sender = Sender;

                // UnStashLogItems is sent whether the send succeeded or failed, and before the reply,
                // so the actor is back in Ready for the caller's next flush.
                _flushLogItemsActor.Ask<DoneFlushLogItems>(new FlushLogItems()).ContinueWith(res =>
                {
                    self.Tell(new UnStashLogItems());
                    return res.Result;
                }).PipeTo(sender, self, evt => new DoneFlushLogItems(evt.Success), ex => new DoneFlushLogItems(false));

            });
        }

        private void Busy()
        {
            // A flush arriving mid-send is stashed with the records and handled, in order, after it.
            Receive<LogItem<T>>(cmd =>
            {
                Stash.Stash();
            });
            Receive<FlushLogItems>(cmd =>
            {
                Stash.Stash();
            });

            Receive<UnStashLogItems>(cmd =>
            {
                // Stashed records re-enter in arrival order before Ready handles new messages.
                Stash.UnstashAll();
                Become(Ready);
            });
        }

        private IDataLogger<T> _logger;
        private IActorRef _flushLogItemsActor;

    }
}
