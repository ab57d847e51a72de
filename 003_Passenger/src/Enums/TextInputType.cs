/*
 * Defines four int-backed text input kinds, with None as zero.
 */
namespace Passenger.Enums
{
    public enum TextInputType : int
    {
        None = 0,
        PersonName = 1, 
        Phone = 2, 
        EmailAddress = 3
    }
}
