/*
 * Writes each position argument to the wheel on port args[0] and prints the reply for each.
 */
#:project ../src/FilterWheel.csproj
using ASCOM.PELRONIA;

SerialPortClass wheel = new SerialPortClass(args[0], true);
wheel._serialPort_open();
foreach (string position in args[1..])
{
    wheel._serialPort_write(position, true);
    // Waits at most 30 × 100 ms (about 3 s) for a reply other than -1.
    for (int i = 0; i < 30 && FilterWheel.receivedData == -1; i++)
    {
        Thread.Sleep(100);
    }
    Console.WriteLine(FilterWheel.receivedData);
}
wheel._serialPort_close();
