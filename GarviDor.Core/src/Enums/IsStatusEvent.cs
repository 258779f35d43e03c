/*
 * Two-state flag: Do is 0 and Stop is 1 by declaration order.
 */
namespace GarviDor.Core.Enums
{
    public enum IsStatusEvent
    {
        Do,
        Stop
    }
}
