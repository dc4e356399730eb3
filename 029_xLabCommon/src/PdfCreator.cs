/*
 * Produces PDF output in two ways. MergeFiles concatenates existing PDF streams with iTextSharp,
 * while the create methods render a C1FlexGrid or a single image into the shared C1PdfDocument.
 * For a grid, setFlexPageBreaks marks break rows and columns with "*" in UserData, and
 * buildFlexGrid cuts the grid into page images at those marks. DrawPageImage then places each
 * image below the header lines from drawHeader, scales all of them by one zoom factor and adds
 * footers after the last. Headers, page images and zoom live in fields, so one instance carries
 * state between these steps, and the document keeps the pages of earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C1.C1Pdf;
using C1.Win.C1FlexGrid;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Collections;
using System.Drawing;
using System.IO;
using FileInfoDTO = xLab.Common.APFileIO.FileInfo;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;

namespace xLab.Common
{
    public class PdfCreator
    {
        /// <summary>
        /// Set in the constructor. Unless it is replaced through the setter, every create call on
        /// one instance draws into and saves this same document.
        /// </summary>
        public C1PdfDocument PdfDocument { get; set; }
        private int _page { get; set; }
        private List<PdfHeader> _pdfheaders;
        private ArrayList _images;
        /// <summary>
        /// Scale applied to every page image. The builders set it to 1, and DrawPageImage lowers it
        /// when it handles the first image.
        /// </summary>
        private float _zoom;
        APFileIO apfileio;
        
        public PdfCreator()
        {
            PdfDocument = new C1PdfDocument();
            _page=0;
            // Temporary PDF files go to a temp subfolder of the common application data folder.
            apfileio = new APFileIO(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "temp"), null);
        }

        /// <summary>
        /// Appends every page of each source stream to destinationFile in order, giving each page
        /// its own size. Any failure is passed to the caller and the output may be left incomplete; an empty
        /// list fails on the first index and writes nothing.
        /// </summary>
        public void MergeFiles(string destinationFile, List<Stream> sourceFiles)
        {
            try
            {
                // The first reader's first page sets the initial document size, and each imported
                // page later sets its own size before NewPage.
                int f = 0;
                // we create a reader for a certain document
                PdfReader reader = new PdfReader(sourceFiles[f]);
                // we retrieve the total number of pages
                int n = reader.NumberOfPages;
                // step 1: creation of a document-object
                Document document = new Document(reader.GetPageSizeWithRotation(1));
                // step 2: we create a writer that listens to the document
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(destinationFile, FileMode.Create));
                // step 3: we open the document
                document.Open();
                PdfContentByte cb = writer.DirectContent;
                PdfImportedPage page;
                int rotation;
                // The outer loop walks the source streams, and the inner loop walks pages 1..n,
                // which are the one-based page numbers the reader uses.
                while (f < sourceFiles.Count)
                {
                    int i = 0;
                    while (i < n)
                    {
                        i++;
                        document.SetPageSize(reader.GetPageSizeWithRotation(i));
                        document.NewPage();
                        page = writer.GetImportedPage(reader, i);
                        rotation = reader.GetPageRotation(i);
                        // A page rotated 90 or 270 is drawn through the matrix (0,-1,1,0) shifted
                        // up by its height, which maps (x,y) to (y,H-x), a quarter turn that fits
                        // the swapped page size. Other pages are copied with the identity matrix.
                        if (rotation == 90 || rotation == 270)
                        {
                            cb.AddTemplate(page, 0, -1f, 1f, 0, 0, reader.GetPageSizeWithRotation(i).Height);
                        }
                        else
                        {
                            cb.AddTemplate(page, 1f, 0, 0, 1f, 0, 0);
                        }
                    }
                    f++;
                    if (f < sourceFiles.Count)
                    {
                        // A new reader is made only while sources remain, so n refers to the
                        // current stream's page count.
                        reader = new PdfReader(sourceFiles[f]);
                        n = reader.NumberOfPages;
                    }
                }
                // step 5: we close the document
                document.Close();
            }
            catch (Exception e)
            {
                string msg = e.Message;
                throw;
            }
        }
        public System.IO.MemoryStream createFlexGridPdfStream(C1FlexGrid _flex,List<PdfHeader> pdfheader)
        {
            // Both grid outputs run the same sequence (store the headers, mark breaks, cut images,
            // draw the first header, draw each image); only the save target differs.
            _pdfheaders = pdfheader;
            MemoryStream ms = new MemoryStream();
            setFlexPageBreaks(_flex);
            buildFlexGrid(_flex);
            RectangleF r;
            r = drawHeader();
            for (int i = 0; i < _images.Count; i++)
            {
                DrawPageImage(PdfDocument, i, r);
            }
            PdfDocument.Save(ms);
            return ms;
        }
        public string createFlexGridPdfDoc(C1FlexGrid _flex, List<PdfHeader> pdfheader)
        {
            _pdfheaders = pdfheader;
            setFlexPageBreaks(_flex);
            buildFlexGrid(_flex);
            RectangleF r;
            r = drawHeader();
            for (int i = 0; i < _images.Count; i++)
            {
                DrawPageImage(PdfDocument, i, r);
            }
            // APFileIO supplies the path, name and extension of a new pdf file, and the full path
            // of the saved document is returned.
            FileInfoDTO file=apfileio.CreateFile("pdf");
            // The extension is applied as a suffix of the file name, not as a path segment.
            string filepath = Path.ChangeExtension(Path.Combine(file.path,file.name),file.ext);
            PdfDocument.Save(filepath);
            return filepath;
            
        }
        public string createImagePdfDoc(Image image,List<PdfHeader> pdfheader)
        {
            _pdfheaders = pdfheader;
            // Image output switches the page to landscape, and the setting stays on the shared
            // document for later calls.
            PdfDocument.Landscape = true;
            MemoryStream ms = new MemoryStream();
            _zoom = 1;
            _images = new ArrayList();
            _images.Add(image);
            RectangleF r;
            r = drawHeader();
            for (int i = 0; i < _images.Count; i++)
            {
                DrawPageImage(PdfDocument, i, r);
            }
            FileInfoDTO file = apfileio.CreateFile("pdf");
            string filepath = Path.ChangeExtension(Path.Combine(file.path, file.name), file.ext);
            PdfDocument.Save(filepath);
            return filepath;
        }
        public MemoryStream createImagePdfStream(Image image, List<PdfHeader> pdfheader)
        {
            _pdfheaders = pdfheader;
            PdfDocument.Landscape = true;
            MemoryStream ms = new MemoryStream();
            _zoom = 1;
            _images = new ArrayList();
            _images.Add(image);
            RectangleF r;
            r = drawHeader();
            for (int i = 0; i < _images.Count; i++)
            {
                DrawPageImage(PdfDocument, i, r);
            }
            PdfDocument.Save(ms);
            return ms;
        }
        
        private void setFlexPageBreaks(C1FlexGrid _flex)
        {
            float reserveheader = 0;
            foreach (PdfHeader header in _pdfheaders)
            {
                // Each header line reserves its font size in inches, at 72 points per inch.
                reserveheader += (float)header.fontsize / 72f;
            }
            // The reserve in inches, divided by .138, is subtracted from 60 rows per page.
            // Example: two 10-point headers reserve 0.278 in, and 0.278/.138 = 2.01, which
            // truncates to 2, so rowmax = 58.
            int rowmax = 60 - ((int)(reserveheader / .138));
            int colmax = _flex.Cols.Count;
            for (int i = _flex.Rows.Fixed; i < _flex.Rows.Count; i++)
            {
                // A row is marked when its absolute index, counting fixed rows, is a multiple of
                // rowmax, so with rowmax 58 rows 58, 116 and so on get "*".
                _flex.Rows[i].UserData = (i % rowmax == 0) ? "*" : null;
            }
            for (int i = _flex.Cols.Fixed; i < _flex.Cols.Count; i++)
            {
                // Because colmax is the column count and indices stay below it, i % colmax is 0
                // only for column 0. A mark therefore appears only when no columns are fixed;
                // otherwise column pages end at the last column.
                _flex.Cols[i].UserData = (i % colmax == 0) ? "*" : null;
            }
        } 
        public void buildFlexGrid(C1FlexGrid flex)
        {
            _zoom = 1;
            _images = new System.Collections.ArrayList();
            int pagetop;
            int pageleft;
            int pagebottom;
            int pageright;
            pageleft = pageright = flex.Cols.Fixed;
            for (int cols = flex.Cols.Fixed; cols < flex.Cols.Count; cols++)
            {
                // && binds before ||, so a page closes at the last column or row whatever its
                // mark. Each row block inside a column block becomes one image. Example: one
                // column page with rows 1..130 and marks at 58 and 116 gives three images: rows
                // 1-58, 59-116 and 117-130.
                if (cols == flex.Cols.Count - 1 || flex.Cols[cols].UserData != null && flex.Cols[cols].UserData.ToString() == "*")
                {

                    pageright = cols;
                    pagetop = pagebottom = flex.Rows.Fixed;
                    for (int rows = flex.Rows.Fixed; rows < flex.Rows.Count; rows++)
                    {
                        if (rows == flex.Rows.Count - 1 || flex.Rows[rows].UserData != null && flex.Rows[rows].UserData.ToString() == "*")
                        {
                            pagebottom = rows;
                            _images.Add(flex.CreateImage(pagetop, pageleft, pagebottom, pageright));
                            pagetop = rows + 1;
                        }
                    }
                    pageleft = cols + 1;
                }
            }
        }
        private void DrawPageImage(C1PdfDocument pdf,int index,RectangleF rcBounds)
        {
            if (index == 0)
            {
                // Zoom is computed once, on the first image, from the largest width and the
                // largest height among all images, so every page is scaled alike.
                SizeF sz = (SizeF)Size.Empty;
                foreach (Image image in _images)
                {
                    sz.Height = Math.Max(sz.Height, image.Height);
                    sz.Width = Math.Max(sz.Width, image.Width);
                }
                // calc zoom factor
                SizeF szPage = rcBounds.Size;
                _zoom = 1;
                float zx = (float)szPage.Width / (float)sz.Width;
                float zy = (float)szPage.Height / (float)sz.Height;
                // Images are only shrunk, never enlarged. Example: bounds 468×600 with a largest
                // image of 936×500 give zx 0.5 and zy 1.2, so zoom is 0.5.
                if (zx < 1 || zy < 1)
                    _zoom = Math.Min(zx, zy);

            }

            // calc drawing rectangle
            RectangleF rc = rcBounds;
            Image img = _images[index] as Image;
            // The drawing rectangle keeps the origin below the header and takes the image size
            // times zoom, truncated to whole units.
            rc.Width = (int)((float)img.Width * _zoom);
            rc.Height = (int)((float)img.Height * _zoom);

            // for 2nd and subsequent images, add new page and ride header
            if (index > 0)
            {
                // Each later image gets a new page with the header redrawn. The returned rectangle
                // is discarded, and the first page's position is reused.
                pdf.NewPage();
                drawHeader();
            }
            //draw image
            pdf.DrawImage(img, rc);
            // Runs once, after the last image, and draws the footers on all pages.
            if (index == _images.Count - 1)
                AddFooters();
        }
        public RectangleF drawHeader()
        {
            // Header lines are drawn top-down inside the page area, each moved down by setLeading
            // of its size. The returned rectangle starts 1 point below the last line, and page
            // images are drawn from there.
            RectangleF rcPage = GetPageRect();
            RectangleF rc = rcPage;
            foreach (PdfHeader header in _pdfheaders)
            {
                // get header font and location
                Font font = null;
                font = new Font(header.font, header.fontsize, header.fontstyle);
                PdfDocument.DrawString(header.text, font, Brushes.Black, rc);
                rc.Y += setLeading(header.fontsize);
                // Throws once the next line would start within the last 72 points of the page
                // height.
                if (rc.Y > PdfDocument.PageSize.Height - 72)
                    throw new Exception("Page Header Lines exceed page height");
            }
            rc.Y += 1;
            return rc;
       }
        private float setLeading(float size)
        {
            // Returns the line advance in points: the size itself below 8.1, two more below 14,
            // the size itself from 14 to 21, and one more above 21. Example: 10 gives 12, 16 gives
            // 16 and 24 gives 25.
            if (size < 8.1) return 0+size;
            if (size < 14) return 2 + size;
            if (size > 21) return 1 + size;
            return size;
        }
        internal RectangleF GetPageRect()
        {
            RectangleF rc = PdfDocument.PageRectangle;
            // Shrinks each side by 72 points, which leaves one-inch margins.
            rc.Inflate(-72, -72);
            return rc;
        }
        internal RectangleF RenderParagraph(string text, Font font, RectangleF rcPage, RectangleF rc, bool outline, bool linkTarget)
        {
            // The text is measured at the given width. If it would pass the page bottom, a new
            // page starts and the text goes to the top of the page area. The returned rectangle
            // moves down by the text height so that the next call continues below it.
            rc.Height = PdfDocument.MeasureString(text, font, rc.Width).Height;
            if (rc.Bottom > rcPage.Bottom)
            {
                PdfDocument.NewPage();
                rc.Y = rcPage.Top;
            }
            PdfDocument.DrawString(text, font, Brushes.Black, rc);
            if (outline)
            {
                PdfDocument.DrawLine(Pens.Black, rc.X, rc.Y, rc.Right, rc.Y);
                PdfDocument.AddBookmark(text, 0, rc.Y);
            }
            if (linkTarget)
            {
                PdfDocument.AddTarget(text, rc);
            }
            rc.Offset(0, rc.Height);
            return rc;
        }
        /// <summary>
        /// The shorter overloads pass false for each omitted flag.
        /// </summary>
        internal RectangleF RenderParagraph(string text, Font font, RectangleF rcPage, RectangleF rc, bool outline)
        {
            return RenderParagraph(text, font, rcPage, rc, outline, false);
        }
        internal RectangleF RenderParagraph(string text, Font font, RectangleF rcPage, RectangleF rc)
        {
            return RenderParagraph(text, font, rcPage, rc, false, false);
        }
        /// <summary>
        /// Runs after all pages exist so each page can show the total, as in "Page 2 of 5".
        /// </summary>
        public void AddFooters()
        {
            // prepare fonts and text formatting objects
            Font font = new Font("Tahoma", 7, FontStyle.Bold);
            Font font1 = new Font("Viner Hand ITC", 14, FontStyle.Bold);
            StringFormat sfTime = new StringFormat();
            sfTime.Alignment = StringAlignment.Far;
            StringFormat sfVer = new StringFormat();
            sfVer.FormatFlags |= StringFormatFlags.DirectionVertical;
            sfVer.Alignment = StringAlignment.Center;

            // loop through all pages in the document
            for (int i = 0; i < PdfDocument.Pages.Count; i++)
            {
                // select current page and get its page rectangle
                PdfDocument.CurrentPage = i;
                RectangleF rcPage = GetPageRect();

                // footer below page rectangle
                RectangleF rcFooter = rcPage;
                // The footer strip is 12 points high and sits 6 points below the page area. The
                // date is left-aligned and the page number right-aligned in it, and the gray lines
                // trace the page area's bottom and right edges.
                rcFooter.Y = rcFooter.Bottom + 6;
                rcFooter.Height = 12;
                // sidebar alongside page rectangle
                RectangleF rcDraw = rcPage;
                rcDraw.X = rcPage.Right + 6;
                // draw current date at the bottom-left
                string s = DateTime.Now.ToString("f");
                PdfDocument.DrawString(s, font, Brushes.Gray, rcFooter);
                // draw page number at bottom-right
                s = string.Format("Page {0} of {1}", (i + 1), PdfDocument.Pages.Count);
                PdfDocument.DrawString(s, font, Brushes.Gray, rcFooter, sfTime);
                // draw page rectangle (just so we can see what we're getting)
                PdfDocument.DrawLine(Pens.Gray, rcPage.Left, rcPage.Bottom, rcPage.Right, rcPage.Bottom);
                PdfDocument.DrawLine(Pens.Gray, rcPage.Right, rcPage.Top, rcPage.Right, rcPage.Bottom);
            }
        }

    }

    /// <summary>
    /// One header line; the defaults are 10-point regular Arial with empty text.
    /// </summary>
    public class PdfHeader
    {
        public string font = "Arial";
        public float fontsize = 10;
        public FontStyle fontstyle = FontStyle.Regular;
        public string text = string.Empty;
    }
}
