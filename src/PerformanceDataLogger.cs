/*
 * Buffers performance records for the RisPerformanceLog update endpoint, with the enabled flag
 * fixed at construction.
 */
using Velneto.RISr2.Lib.util;
using RisDataLog.Interfaces;
using RisServices.Models;
using System;
using System.Threading.Tasks;


namespace RisDataLog
{
    public class PerformanceDataLogger<T> : DataLoggerBase<T>, IDataLogger<T>
        where T : RisPerformanceLog
    {
        public PerformanceDataLogger(bool enabled)
            : base("RisPerformanceLog/UpdateRisPerformanceLog")
        {
            _enabled = enabled;
        }

        void IDataLogger<T>.Log(T item)
        {
            // Stamps each record with this machine's full name before buffering, overwriting any
            // value already set.
            item.PerformedOnWorkstation = EnvironmentHelper.GetFullComputerName();

            Log(item);
        }
        async Task<bool> IDataLogger<T>.FlushLogToDB() => await FlushLogToDB().ConfigureAwait(false);

        bool IDataLogger<T>.IsEnabled => _enabled;
        private bool _enabled = false;
    }
}
