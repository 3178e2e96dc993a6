/*
 * Message telling a busy actor to replay stashed messages and resume.
 */
namespace RisDataLog.Commands
{
    public class UnStashLogItems 
    {
        public UnStashLogItems()
        {
        }
    }
}
