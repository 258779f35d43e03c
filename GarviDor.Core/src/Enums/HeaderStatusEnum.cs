/*
 * Header display states numbered from zero in declaration order, so Header_Defaut equals 5.
 */
namespace GarviDor.Core.Enums
{
    /// <summary>
    /// ヘッダステータスはEnum
    /// </summary>
    public enum HeaderStatusEnum
    {
        Header_WebWiew = 0,
        Header_LGLogo,
        Header_LGLogoByPriverel,
        Header_LGTtile,
        Header_LGTtileByPriverel,
        Header_Defaut,
       
    }
}
