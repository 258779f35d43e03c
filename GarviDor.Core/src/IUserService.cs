/*
 * Exposes a single read-write string ID property.
 */
namespace GarviDor.Core
{
    public interface IUserService
    {
        string ID { get; set; }
    }
}
