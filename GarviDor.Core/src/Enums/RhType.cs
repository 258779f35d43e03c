/*
 * Rh values with display symbols; kara (0) displays as blank spaces, and Unknown is 9.
 */
using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    public enum RhType
    {
        [Display(Name ="  ")]
        kara = 0,

        [Display(Name ="+")]
        positive = 1,

        [Display(Name ="-")]
        negative = 2,

        [Display(Name ="不明")]
        Unknown = 9
    }
}
