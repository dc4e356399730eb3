/*
 * Hosts the gViewer control on a shown form, opens a two-page PDF made with PdfSharp, and drives
 * paging and zoom by clicking the viewer's private toolbar buttons, which Field reaches by
 * reflection. Each page is dark in a different half, so sampling one pixel of the rendered picture
 * shows which page is displayed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GhostViewer;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Xunit;

public class GViewerTests
{
    /// <summary>
    /// Reads a private instance field by name; if the field is renamed, GetField returns null and
    /// the test fails with a null reference.
    /// </summary>
    static T Field<T>(gViewer v, string name) =>
        (T)typeof(gViewer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(v);

    // Page 1 is black in its top half, page 2 in its bottom half.
    static string MakePdf()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
        using (var doc = new PdfDocument())
        {
            for (int i = 0; i < 2; i++)
            {
                PdfPage page = doc.AddPage();
                using (XGraphics g = XGraphics.FromPdfPage(page))
                    g.DrawRectangle(XBrushes.Black, 0, i * page.Height.Point / 2, page.Width.Point, page.Height.Point / 2);
            }
            doc.Save(path);
        }
        return path;
    }

    /// <summary>
    /// Samples the centre column a quarter of the way down, which lies inside the top half whatever
    /// the page size.
    /// </summary>
    static bool TopIsDark(Image img) => ((Bitmap)img).GetPixel(img.Width / 2, img.Height / 4).GetBrightness() < 0.5;

    [Fact]
    public void Opens_a_pdf_on_page_one_pages_forward_and_back_and_zooms()
    {
        string pdf = MakePdf();
        using (var form = new Form { Width = 640, Height = 560 })
        {
            var viewer = new gViewer { Dock = DockStyle.Fill };
            form.Controls.Add(viewer);
            form.Show();
            viewer.open(pdf);

            var page = Field<ToolStripTextBox>(viewer, "tbPageNumber");
            var picture = Field<PictureBox>(viewer, "pbPage");
            Assert.Equal("1", page.Text);
            Assert.True(TopIsDark(picture.Image));

            Field<ToolStripButton>(viewer, "tbPageNext").PerformClick();
            Assert.Equal("2", page.Text);
            Assert.False(TopIsDark(picture.Image));

            Field<ToolStripButton>(viewer, "tbPagePrevious").PerformClick();
            Assert.Equal("1", page.Text);
            Assert.True(TopIsDark(picture.Image));

            // Zoom is measured by the width of the rendered image, and it must not change the
            // page.
            int width = picture.Image.Width;
            Field<ToolStripButton>(viewer, "tpZoomIn").PerformClick();
            Assert.True(picture.Image.Width > width);
            Assert.Equal("1", page.Text);

            viewer.close();
            // close() deletes the file it opened by name.
            Assert.False(File.Exists(pdf));
        }
    }
}
