/*
 * Buffers records in memory and posts the whole buffer to a service endpoint given as a controller
 * path. The buffer is cleared only when the post reports success, so records from a failed post
 * stay and are sent again on the next flush.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using RisServices.Proxy;

namespace RisDataLog
{
    public class DataLoggerBase<T>
    {
        public DataLoggerBase(string controllerUrl)
        {
            _logItems = new List<T>();
            _controllerUrl = controllerUrl;
        }

        protected virtual void Log(T item)
        {
            _logItems.Add(item);
        }
        protected virtual async Task<bool> FlushLogToDB()
        {
            // An empty buffer returns false without calling the service.
            if (_logItems.Count > 0)
            {
                return await FlushMethod(_logItems, _controllerUrl).ContinueWith(res =>
                {
                    if (res.Result)
                        _logItems.Clear();
                    return res.Result;

                }).ConfigureAwait(false);
            }
            else
                return false;
        }

        private List<T> _logItems;
        private string _controllerUrl;
        private Func<List<T>, string, Task<bool>> FlushMethod => (logItems, controllerUrl) => RisServicesHttpClientProxy.Instance.UpdateDataLog(logItems, controllerUrl);
    }
}
