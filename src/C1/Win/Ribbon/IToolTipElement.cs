namespace C1.Win.Ribbon
{
    internal interface IToolTipElement
    {
        string ToolTipText { get; set; }
    }
}
