/*
 * Login provider kinds with display names; values are implicit, Microsoft 0 through Apple 9, so
 * inserting a member renumbers every member after it.
 */
using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    /// <summary>
    /// ログインタイプ
    /// </summary>
    public enum LoginTypeEnum
    {
        [Display(Name = "Microsoft")]
        Microsoft,

        [Display(Name = "Google")]
        Google,

        [Display(Name = "Facebook")]
        Facebook,

        [Display(Name = "uID")]
        UID,

        [Display(Name = "Twitter")]
        Twitter,

        /// <summary>
        /// The display name here is OriginalId, not the member name.
        /// </summary>
        [Display(Name = "OriginalId")]
        MailAddress,

        [Display(Name = "LNLNId")]
        LunaID,

        [Display(Name = "TelbedexId")]
        TelbedexId,

        [Display(Name = "Guest")]
        Guest,

        [Display(Name = "AppleId")]
        Apple
    }
}
