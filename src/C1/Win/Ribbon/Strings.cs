/*
 * Fixed English captions for the form's window buttons, each read returning the same literal from
 * an expression-bodied property.
 */
namespace C1.Win.Ribbon.Localization
{
    internal static class Strings
    {
        internal static class WindowButtons
        {
            internal static string Help => "Help";
            internal static string Minimize => "Minimize";
            internal static string Maximize => "Maximize";
            internal static string RestoreDown => "Restore Down";
            internal static string RestoreUp => "Restore Up";
            internal static string Close => "Close";
        }
    }
}
