/*
 * A RowPanel with no members beyond an empty internal constructor.
 */
using C1.Framework;

internal class EmptyRowPanel: RowPanel
{
    internal EmptyRowPanel()
    {}
}
