/*
 * Runs the logger's database flush on each request and replies to the asker with DoneFlushLogItems
 * carrying the result, or false if the flush task faults.
 */
using Akka.Actor;
using RisDataLog.Commands;
using RisDataLog.Events;
using RisDataLog.Interfaces;
using System;

namespace RisDataLog.Actors
{
    public class FlushLogItemsActor<T> : ReceiveActor
    {
        public FlushLogItemsActor(IDataLogger<T> logger)
        {
            _logger = logger;
            Ready();
        }

        private void Ready()
        {
            ReceiveAsync<FlushLogItems>(async cmd =>
            {
                var self = Self;
                var sender = Sender;

                // Awaiting inside ReceiveAsync holds back the next message until this flush ends.
                await _logger.FlushLogToDB()
                             .PipeTo(sender, self, evt => new DoneFlushLogItems(evt), ex => new DoneFlushLogItems(false));
                                
            });
        }

        private IDataLogger<T> _logger;
    }
}
