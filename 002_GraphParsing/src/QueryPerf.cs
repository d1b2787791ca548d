/*
 * Times code with the Windows high-resolution performance counter. Start and Stop record raw
 * counts, and Duration turns their difference into nanoseconds using the frequency read once in
 * the constructor, which throws Win32Exception if the counter is unavailable.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Graph_Parsing
{
    class QueryPerf
    {
        [DllImport("KERNEL32")]
        private static extern bool QueryPerformanceCounter(out Int64 lpPerformanceCount);
        [DllImport("Kernel32.dll")]
        private static extern bool QueryPerformanceFrequency(out long lpFrequency);

        long frequency;

        long start, stop;

        decimal multiplier = new decimal(1.0e9);

        public QueryPerf()
        {

            if (QueryPerformanceFrequency(out frequency) == false)
            {
                // high-performance counter not supported
                throw new Win32Exception();
            }
        }

        public void Start()
        {
            QueryPerformanceCounter(out start);
        }

        public void Stop()
        {
            QueryPerformanceCounter(out stop);
        }

        public double Duration()
        {
            // E.g. 25 counts at a frequency of 10,000,000 per second give 25*1e9/1e7 = 2500 ns.
            return (stop - start) * (double)multiplier / frequency;
        }
    }
}
