/*
 * Contract for a logger that buffers records, flushes them and reports enablement.
 */
using System.Threading.Tasks;

namespace RisDataLog.Interfaces
{
    public interface IDataLogger<T>
    {
        void Log(T item);

        Task<bool> FlushLogToDB();

        bool IsEnabled { get; }

    }
}
