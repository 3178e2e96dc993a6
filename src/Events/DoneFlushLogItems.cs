/*
 * Reply to a flush request, saying whether the records were stored.
 */
namespace RisDataLog.Events
{
    public class DoneFlushLogItems 
    {
        public bool Success { get; }

        public DoneFlushLogItems(bool success)
        {
            Success = success;
        }
    }
}
