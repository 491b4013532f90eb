/*
 * Four numbered slots, with values running 0 through 3 from Slot0 to Slot3.
 */
namespace Common
{
    internal enum ModeId
    {
        Slot0,
        Slot1,
        Slot2,
        Slot3
    }
}
