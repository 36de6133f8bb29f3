/*
 * Lists resampling filter choices; None comes first and so has the default value 0.
 */
namespace Fenvero.RoSyVision.Vellelix.Model.Elements {
    using System.Reflection;

    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public enum ResamplingFilter {
        None,
        Bicubic,
        Box,
        Tent,
        Bell,
        Bspline,
        Mitchell,
        Lanczos3,
        Blackman,
        Lanczos4,
        Lanczos6,
        /// <summary>
        /// Values follow declaration order, so inserting a member shifts every later value.
        /// </summary>
        Lanczos1,
        Kaiser,
        Gaussian,
        Catmullrom,
        QuadraticInterp,
        QuadraticApprox,
        QuadraticMix
        
    }
}
