/*
 * SQLite row keyed by LGCode that holds an image value and a header status for that code.
 * BaseMainViewModel looks it up by code.
 */
using SQLite;

namespace GarviDor
{
    /// <summary>
    /// LGImage 対象画像一覧
    /// </summary>
    public class LGImageManage
    {
        [PrimaryKey]
        public int LGCode { get; set; }

        public string LGImage { get; set; }

        public int HeaderStatus { get; set; }
    }
}
