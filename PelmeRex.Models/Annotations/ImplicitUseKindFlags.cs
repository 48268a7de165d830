using System;

namespace PelmeRex.Models.Annotations
{
    [Flags] 
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines bits 1, 2 and 4 to give 7, and leaves out
        /// InstantiatedNoFixedConstructorSignature.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        
        Access = 1,
        
        Assign = 2,
        
        InstantiatedWithFixedConstructorSignature = 4,
        
        InstantiatedNoFixedConstructorSignature = 8
    }
}
