using System;

namespace PelmeRex.Models.Annotations
{
    [Flags] 
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default equals Itself, so both names give 1; WithMembers sets both bits to 3.
        /// </summary>
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members
    }
}
