/*
 * Icon choices with fixed numeric values, where Default is 5 rather than zero.
 */
namespace PelmeRex.Models.Models
{
    public enum POIIcon
    {
        Default = 5,
        Person = 1,
        Camera = 2,
        Triangle = 3,
        TriangleRed = 6,
        TriangleGreen = 7,
        TriangleOrange = 9,
    }
}
