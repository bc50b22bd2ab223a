/*
 * Starts a Python wheel script, connects to the port name it prints, and checks writes and replies
 * in both modes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ASCOM.PELRONIA;
using Xunit;

namespace Tests
{
    public class SerialPortClassTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WritesAndReadsThroughTheStandInWheel(bool isCFW2)
        {
            string wheelPath = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/wheel.py");
            Process wheel = Process.Start(new ProcessStartInfo("python3", wheelPath) { RedirectStandardOutput = true });
            try
            {
                // The script's first stdout line is the port name.
                SerialPortClass port = new SerialPortClass(wheel.StandardOutput.ReadLine(), isCFW2);
                port._serialPort_open();
                Assert.True(port._serialPort_isOpen());
                // Seeding 7 shows whether the write resets the reply to -1 (the CFW2 case) or
                // leaves it alone.
                FilterWheel.receivedData = 7;
                port._serialPort_write("3", isCFW2);
                Assert.Equal(isCFW2 ? -1 : 7, FilterWheel.receivedData);
                // Gives the script two seconds to answer before the reply is checked.
                Thread.Sleep(2000);
                Assert.Equal(isCFW2 ? 3 : 7, FilterWheel.receivedData);
                port._serialPort_close();
                Assert.False(port._serialPort_isOpen());
            }
            finally
            {
                // Kills the script even when an assertion fails, so no process outlives the test.
                wheel.Kill();
            }
        }
    }
}
