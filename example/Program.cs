/*
 * Sets up log4net with its basic configuration, logs three empty performance records through an
 * enabled logger, then flushes twice and prints each flush result.
 */
using System;
using System.Threading.Tasks;
using log4net.Config;
using RisDataLog;
using RisDataLog.Interfaces;
using RisServices.Models;

namespace Example
{
    public static class Program
    {
        public static async Task Main()
        {
            BasicConfigurator.Configure(log4net.LogManager.GetRepository(typeof(Program).Assembly));

            IRisDataLog<RisPerformanceLog> log = new RisDataLog<RisPerformanceLog>(new PerformanceDataLogger<RisPerformanceLog>(true));
            for (var i = 0; i < 3; i++)
                log.Log(new RisPerformanceLog());

            Console.WriteLine($"First flush: {await log.Flush()}");
            // The flush tests expect false from a flush made right after a successful one with
            // nothing newly logged.
            Console.WriteLine($"Second flush: {await log.Flush()}");
        }
    }
}
