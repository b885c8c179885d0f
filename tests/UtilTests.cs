/*
 * Checks that EventDelayer debounces. A second DelayedAction set within the 20 ms delay replaces
 * the first. Pumping messages for 300 ms then lets only the latest action run, and it runs exactly
 * once ("b", not "ab" or "bb").
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Branevik.Util;
using Xunit;

namespace Branevik.Tests
{
    public class UtilTests
    {
        [Fact]
        public void EventDelayerRunsOnlyTheLatestActionOnce()
        {
            string ran = "";
            using (EventDelayer delayer = new EventDelayer())
            {
                delayer.Delay = 20;
                delayer.DelayedAction = delegate { ran += "a"; };
                delayer.DelayedAction = delegate { ran += "b"; };
                Stopwatch watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 300)
                    Application.DoEvents();
            }
            Assert.Equal("b", ran);
        }
    }
}
