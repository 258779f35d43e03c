/*
 * Data holder pairing a badge number with a user ID.
 */
using GarviDor.Core.Http;
namespace GarviDor
{
    public class BadgeDto
    {
        // バッジ番号
        public int BadgeNumber { get; set; }

        // ユーザID
        public string UserID { get; set; }
    }
}
