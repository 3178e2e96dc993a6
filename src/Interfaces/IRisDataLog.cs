/*
 * Public logging facade: accepts records and reports whether a flush succeeded.
 */
using System.Threading.Tasks;

namespace RisDataLog.Interfaces
{
    public interface IRisDataLog<T>
    {
        void Log(T item);

        bool IsEnabled { get; }

        Task<bool> Flush();
    }
}
