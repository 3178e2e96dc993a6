/*
 * Message asking for buffered records to be sent to the database.
 */
namespace RisDataLog.Commands
{
    public class FlushLogItems 
    {
        public FlushLogItems()
        {
        }
    }
}
