/*
 * Defines four int-backed keypad kinds, numbered consecutively from zero.
 */
namespace Passenger.Enums
{
    public enum KeyPadType : int
    {
        Currency = 0,
        Number = 1,
        PhoneNo = 2,
        Text = 3
    }
}
