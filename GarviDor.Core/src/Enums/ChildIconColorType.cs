/*
 * Lists five child icon choices numbered 0 to 4, each with a Japanese label in Display Name and
 * four six-digit hexadecimal strings held in the Description, GroupName, Prompt and ShortName
 * slots of the same attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    /// <summary>
    /// The hex strings sit in Display properties whose names say nothing of their role, so each
    /// string's meaning comes only from which slot it is in.
    /// </summary>
    public enum ChildIconColorType
    {
        /// <summary>
        /// ピンク
        /// </summary>
        [Display(Name="ピンク",Description="E4007F",GroupName="F7F2F4",Prompt="FAE1EB",ShortName="C7006E")]
        ImgColor_0 = 0,
        /// <summary>
        /// オレンジ
        /// </summary>
        [Display(Name = "オレンジ", Description = "F5A200", GroupName = "FFFAF2", Prompt="F6ECDC", ShortName="C28101")]
        ImgColor_1 = 1,
        /// <summary>
        /// みどり
        /// </summary>
        [Display(Name = "みどり", Description = "00CF9F", GroupName = "E2FCF6", Prompt = "BFF1E4", ShortName = "038D6D")]
        ImgColor_2 = 2,
        /// <summary>
        /// あか
        /// </summary>
        [Display(Name = "あか", Description = "F15260", GroupName = "FBF1F1", Prompt = "F3DFDF", ShortName = "C0414C")]
        ImgColor_3 = 3,

        /// <summary>
        /// あお
        /// </summary>
        [Display(Name = "あお", Description = "6FB4EE", GroupName = "F0F8FF", Prompt = "DEEAF5", ShortName = "276EAA")]
        ImgColor_4 = 4
    }
}
