/*
 * Holds the wheel's latest reply in one static field, where -1 means no reply yet.
 */
namespace ASCOM.PELRONIA
{
    class FilterWheel
    {
        public static int receivedData;
    }
}
