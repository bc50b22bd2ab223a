/*
 * Wraps a 9600-baud, 8N1 serial port for a filter wheel and, in CFW2 mode, hands numeric replies
 * to FilterWheel.receivedData. In that mode each write first sets receivedData to -1, so a caller
 * can tell a reply has arrived once the value changes. The port must be opened before writing.
 */
using System.IO.Ports;
using System;
using System.Threading;

namespace ASCOM.PELRONIA
{
    class SerialPortClass
    {
        public SerialPort serialPort;
        public int recStrSize;
        public string recStr = "";
        public SerialPortClass(string portName, bool isCFW2)
        {
            this.serialPort = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
            this.serialPort.ReceivedBytesThreshold = 1;
            if (isCFW2)
            {
                // Only CFW2 mode subscribes, so in other modes this class never updates
                // receivedData.
                this.serialPort.DataReceived += new SerialDataReceivedEventHandler(_serialPort_DataReceived);
            }
        }
        private void _serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort sp = sender as SerialPort;
            // Waits until no more of the reply arrives for 100 ms before reading; with the threshold
            // of 1 the event fires on the first byte.
            do
            {
                this.recStrSize = sp.BytesToRead;
                Thread.Sleep(100);
            }
            while (sp.BytesToRead > this.recStrSize);
            this.recStrSize = sp.BytesToRead;
            this.recStr = sp.ReadExisting();
            // Keeps the last value if the reply is empty or not purely numeric.
            if (int.TryParse(this.recStr, out int position))
            {
                FilterWheel.receivedData = position;
            }
        }
        public void _serialPort_write(string text, bool isCFW2)
        {
            if (isCFW2)
            {
                // -1 marks no reply yet, and the handler replaces it only with a parsed integer,
                // so a non-numeric reply leaves it at -1.
                FilterWheel.receivedData = -1;
                this.serialPort.Write(text);
            }
            else
                this.serialPort.Write(text);

        }
        public void _serialPort_open()
        {
            // Call this before _serialPort_write, because SerialPort.Write throws on a closed
            // port.
            this.serialPort.Open();
        }
        public void _serialPort_close()
        {
            this.serialPort.Close();
        }
        public bool _serialPort_isOpen()
        {
            return this.serialPort.IsOpen;
        }
    }
}
