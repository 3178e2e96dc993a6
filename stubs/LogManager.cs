// Stand-in for the outside log writer library, which can't be had here.
using System.Collections.Concurrent;
using log4net;

namespace Velneto.RISr2.Lib.LogWriter
{
    public static class LogManager
    {
        /// <summary>
        /// The log4net logger of that name, made once per name and kept.
        /// </summary>
        public static ILog GetCachedLogger(string name) => _loggers.GetOrAdd(name, n => log4net.LogManager.GetLogger(typeof(LogManager).Assembly, n));

        private static readonly ConcurrentDictionary<string, ILog> _loggers = new ConcurrentDictionary<string, ILog>();
    }
}
