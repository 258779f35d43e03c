/*
 * Notification groups numbered Vaccine 0 through Hospital 5 in declaration order.
 */
namespace GarviDor.Core.Enums
{
    public enum NotificationGroupType
    {
        Vaccine = 0,
        Infant,
        Event,
        Operation,
        Share,
        Hospital
    }
}
