/*
 * Names the four window buttons: help, minimize, maximize and close.
 */
namespace C1.Win.Ribbon
{
    internal enum FormButtonStyle
    {
        Help, Minimize, Maximize, Close
    }
}
