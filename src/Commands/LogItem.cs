/*
 * Message carrying one record of type T to be buffered.
 */
namespace RisDataLog.Commands
{
    public class LogItem<T> 
    {
        public T Item { get; }

        public LogItem(T item)
        {
            Item = item;
        }
    }
}
