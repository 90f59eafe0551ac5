/*
 * Test harness that builds the sample form, finds its single ribbon and status label, and fakes
 * user input by calling Control's protected mouse handlers through reflection. Input helpers aim
 * at an element's centre in its host control's coordinates. Click and DoubleClick wrap their input
 * in Settle, so layout is current before hit testing and the effects are processed afterwards.
 * Dispose closes every open form, so tests must not run in parallel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Opens the example's form and drives it with mouse input as a user would.
internal sealed class Ui : IDisposable
{
    internal readonly RibbonForm Form = Program.CreateForm();
    internal readonly C1Ribbon Ribbon;
    internal readonly Label Status;

    internal Ui()
    {
        // Single throws if the form has no such control or more than one, which fails the test at
        // construction.
        Ribbon = Form.Controls.OfType<C1Ribbon>().Single();
        Status = Form.Controls.OfType<Label>().Single();
        Form.Show();
        Settle();
    }

    /// <summary>
    /// Searches the ordinary tabs first, then the tabs of each contextual group. Single throws on
    /// no match or on duplicate captions, so callers pass the caption exactly, including any &amp;
    /// mnemonic.
    /// </summary>
    internal RibbonTab Tab(string text) =>
        Ribbon.Tabs.Concat(Ribbon.ContextualTabGroups.SelectMany(g => g.Tabs)).Single(t => t.Text == text);

    internal static void Settle()
    {
        // Three rounds of pumping messages and re-laying out every host, so work queued by one
        // pass is picked up by the next. ToList snapshots the hosts before layout runs.
        for (var i = 0; i < 3; i++)
        {
            Application.DoEvents();
            foreach (var host in Application.OpenForms.Cast<Form>().SelectMany(f => f.Controls.OfType<ElementControl>()).ToList())
                host.PerformElementLayout();
        }
    }

    /// <summary>
    /// Uses integer division: X=10 and Width=25 give a centre X of 22.
    /// </summary>
    internal static Point Center(Element e) => new Point(e.Bounds.X + e.Bounds.Width / 2, e.Bounds.Y + e.Bounds.Height / 2);

    /// <summary>
    /// The On* handlers are protected, so they are looked up by name with NonPublic|Instance and
    /// the exact argument type. A misspelt name makes GetMethod return null, and Invoke then
    /// throws.
    /// </summary>
    private static void Send(Control control, string method, EventArgs e) =>
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

    /// <summary>
    /// The click count is 1 for a pressed button and 0 for a plain move; the wheel delta is always
    /// 0.
    /// </summary>
    private static void Mouse(ElementControl host, string method, Point p, MouseButtons button) =>
        Send(host, method, new MouseEventArgs(button, button == MouseButtons.None ? 0 : 1, p.X, p.Y, 0));

    internal static void Move(Element e) => Mouse(e.Host, "OnMouseMove", Center(e), MouseButtons.None);

    internal static void Down(Element e) => Mouse(e.Host, "OnMouseDown", Center(e), MouseButtons.Left);

    internal static void Up(Element e) => Mouse(e.Host, "OnMouseUp", Center(e), MouseButtons.Left);

    internal static void Click(Element e, MouseButtons button = MouseButtons.Left) => ClickAt(e.Host, Center(e), button);

    internal static void ClickAt(ElementControl host, Point p, MouseButtons button)
    {
        Settle();
        // Moving first lets the host update its hot element before the press, as a real pointer
        // would.
        Mouse(host, "OnMouseMove", p, MouseButtons.None);
        Mouse(host, "OnMouseDown", p, button);
        Mouse(host, "OnMouseUp", p, button);
        Settle();
    }

    internal static void DoubleClick(Element e)
    {
        // Replays a double click as a full click, a second press, the DoubleClick message and then
        // the release.
        Click(e);
        Down(e);
        Send(e.Host, "OnDoubleClick", EventArgs.Empty);
        Up(e);
        Settle();
    }

    internal static Bitmap Paint(ElementControl host)
    {
        var bitmap = new Bitmap(host.Width, host.Height);
        host.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
        return bitmap;
    }

    public void Dispose()
    {
        foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            form.Dispose();
    }
}
