namespace C1.Win.Ribbon
{
    internal interface IRibbonElement
    {
        IRibbonItem RibbonItem { get; }
    }
}
