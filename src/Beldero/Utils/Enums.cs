/*
 * Declares option enums for grayscale conversion modes and spline types, each numbered from zero.
 */
namespace Beldero.Utils
{
    public enum GrayscaleMode
    {
        Lightness,
        Luminosity,
        Average,
        Perceived,
        W3C,
    }

    public enum SplineType
    {
        Linear,
        Cubic,
        Catmull,
        Hermite,
    }
}
