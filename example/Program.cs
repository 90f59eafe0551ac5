/*
 * Builds and runs a sample window: a RibbonForm with a status label at the bottom and a C1Ribbon
 * with four ordinary tabs and one red contextual group of two tabs. Every button comes from one
 * local helper that writes the button's text into the status label when clicked, and the form's
 * help button writes its own message there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.Ribbon;

public static class Program
{
    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread.
    /// </summary>
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.Run(CreateForm());
    }

    public static RibbonForm CreateForm()
    {
        var form = new RibbonForm { Text = "Ribbon example", Size = new Size(760, 360), HelpButton = true };
        var status = new Label { Dock = DockStyle.Bottom, Text = "Ready" };
        var ribbon = new C1Ribbon();

        // Each call makes a new button whose handler captures its own text and the shared label,
        // so clicking Cut shows "Cut clicked".
        RibbonButton Button(string text, string keyTip)
        {
            var button = new RibbonButton { Text = text, KeyTip = keyTip };
            button.Click += (s, e) => status.Text = text + " clicked";
            return button;
        }

        var clipboard = new RibbonGroup { Text = "Clipboard", KeyTip = "C" };
        clipboard.Items.Add(Button("Paste", "V"));
        clipboard.Items.Add(Button("Cut", "X"));
        clipboard.Items.Add(Button("Copy", "O"));
        var font = new RibbonGroup { Text = "Font", KeyTip = "F" };
        font.Items.Add(Button("Bold", "B"));
        font.Items.Add(Button("Italic", "I"));
        var home = new RibbonTab { Text = "&Home", KeyTip = "H" };
        home.Groups.Add(clipboard);
        home.Groups.Add(font);

        var pictures = new RibbonGroup { Text = "Illustrations" };
        pictures.Items.Add(Button("Picture", "P"));
        pictures.Items.Add(Button("Shapes", "S"));
        var insert = new RibbonTab { Text = "&Insert", KeyTip = "N" };
        insert.Groups.Add(pictures);

        var zoom = new RibbonGroup { Text = "Zoom" };
        zoom.Items.Add(Button("Zoom In", "ZI"));
        zoom.Items.Add(Button("Zoom Out", "ZO"));
        var view = new RibbonTab { Text = "&View", KeyTip = "W" };
        view.Groups.Add(zoom);

        var star = new Bitmap(16, 16);
        using (var g = Graphics.FromImage(star))
            g.FillPolygon(Brushes.Goldenrod, new[] { new Point(8, 0), new Point(10, 6), new Point(16, 6), new Point(11, 10), new Point(13, 16), new Point(8, 12), new Point(3, 16), new Point(5, 10), new Point(0, 6), new Point(6, 6) });
        // Favourites gets no groups, so its group row has nothing in it.
        var favourites = new RibbonTab { Text = "Favourites", KeyTip = "A", Image = star };

        // Each Add goes through the ribbon's collection handler and rebuilds, so the groups added
        // above are in place before the tab arrives.
        ribbon.Tabs.Add(home);
        ribbon.Tabs.Add(insert);
        ribbon.Tabs.Add(view);
        ribbon.Tabs.Add(favourites);

        var table = new RibbonGroup { Text = "Table" };
        table.Items.Add(Button("Add Row", "R"));
        var design = new RibbonTab { Text = "Design", KeyTip = "JD" };
        design.Groups.Add(table);
        var layout = new RibbonTab { Text = "Layout", KeyTip = "JL" };
        // Both tabs join the group before it joins the ribbon; that Add then sets the ribbon on
        // the group and its tabs and places them after Favourites.
        var red = new RibbonContextualTabGroup { Color = RibbonTabColor.Red };
        red.Tabs.Add(design);
        red.Tabs.Add(layout);
        ribbon.ContextualTabGroups.Add(red);

        // HelpButton, set above, lets the ribbon show a help button among its window buttons while
        // ControlBox is on.
        form.HelpButtonClicked += (s, e) => status.Text = "Help requested";
        form.Controls.Add(status);
        form.Controls.Add(ribbon);
        return form;
    }
}
