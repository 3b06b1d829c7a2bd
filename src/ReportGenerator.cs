/*
 * Renders a list of report pages into a PDF with PDFsharp and works out where such a report should
 * be filed. CreateReport creates the document, and drawDocumentPages walks every entry of every
 * input page. The print helpers each draw one kind of row at a vertical cursor passed by ref and
 * advance it by the height they used. The content width is split into eight equal blocks, and
 * multi-column layouts keep one cursor per column, which drawDocumentPages merges back after every
 * entry. GetFATPath and FATPath build a file name from device properties and model, and
 * ValidateFilename replaces characters a file name cannot hold.
 */
using System;
using System.Linq;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Windows;
using System.IO;
using System.Drawing;
using System.Runtime;
using System.Drawing.Imaging;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using GALRITIXNetwork;
using System.Diagnostics;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;
using PdfSharp.Snippets.Font;

namespace AlveZa
{
    /// <summary>
    /// Holds the fonts and brushes shared by all drawing helpers; fields are set only at
    /// construction, so one instance can draw several reports.
    /// </summary>
    public class ReportGenerator
    {
        /// <summary>
        /// All lengths are in PDF points: the page margin is kept on every side, and the cell
        /// padding is kept inside every drawn box.
        /// </summary>
        protected const double s_pageMargin = 8;
        protected const double s_cellPadding = 3;
        protected const int s_fontSizeHeader = 16;
        protected const int s_fontSizeSectionHeader = 14;
        protected const int s_fontSize = 10;
        /// <summary>
        /// Used only to place the page number above the bottom margin.
        /// </summary>
        protected const int s_fontHeight = 16; // Arial font height with size 10

        protected const string s_fontName = "Times New Roman";
        
        /// <summary>
        /// Built in the constructor. m_fntMain is used for labels, values, memos and the page
        /// number, and m_fntSection for section headers; their Height sets every row height.
        /// </summary>
        protected XFont m_fntMain;
        protected XFont m_fntSection;

        protected XSolidBrush m_colBackgroundHeader = XBrushes.White;
        /// <summary>
        /// Light grey fill behind label and value cells, memo boxes and checkboxes, while
        /// m_colBackgroundHeader fills the title and section header boxes.
        /// </summary>
        protected XSolidBrush m_colBackground = new XSolidBrush(XColor.FromArgb(241, 241, 241));
        protected XSolidBrush m_colTextHeader = XBrushes.DarkSlateGray;
        protected XSolidBrush m_colText = XBrushes.Black;

        /// <summary>
        /// Used for the bold header font that printHeader builds on each call; the constructor
        /// builds its own equal options for the two cached fonts.
        /// </summary>
        protected XPdfFontOptions m_foOptions = new XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode, PdfSharp.Pdf.PdfFontEmbedding.Default);

        public ReportGenerator() 
        {
            // Times New Roman comes from Windows; elsewhere the fonts embedded in PDFsharp stand in.
            if (GlobalFontSettings.FallbackFontResolver == null)
            {
                // GlobalFontSettings is process-wide, so later instances skip this block once a
                // fallback resolver is set.
                GlobalFontSettings.UseWindowsFontsUnderWindows = true;
                GlobalFontSettings.FallbackFontResolver = new FailsafeFontResolver();
            }

            XPdfFontOptions foOptions = new XPdfFontOptions(PdfSharp.Pdf.PdfFontEncoding.Unicode, PdfSharp.Pdf.PdfFontEmbedding.Default);
            
            // Unicode encoding lets labels and values carry characters outside a single-byte code
            // page.
            m_fntMain = new XFont(s_fontName, s_fontSize, XFontStyleEx.Regular, foOptions);
            m_fntSection = new XFont(s_fontName, s_fontSizeSectionHeader, XFontStyleEx.Regular, foOptions); 
        }

        /// <summary>
        /// Only LAN devices produce a customer-based path. Any other device gets prefix_yyyyMMdd
        /// with no folder, since it has no model, and ".pdf" when includeExtension asks for it.
        /// </summary>
        public static string GetFATPath(GALRITIXDevice dev, bool includeFolder = true, bool includeExtension = false, string prefix = "FAT_report")
        {
            string outputFile = string.Empty;
			if (dev is GALRITIXNetwork.GALRITIXLanDevice)
			{
				GALRITIXLanDevice  lanDevice = dev as GALRITIXLanDevice;

                string customerName = lanDevice.GetPropertyString((ushort)GALRITIXProperty.CustomerName, 0, 0);
                string customerId = lanDevice.GetPropertyString((ushort)GALRITIXProperty.CustomerId, 0, 0);
                string objectId = lanDevice.GetPropertyString((ushort)GALRITIXProperty.ObjectId, 0, 0);

                // FATPath picks the folder from the model; a null customer id makes it fall back
                // to a dated name instead.
                outputFile = FATPath(lanDevice.ModelType, customerId, objectId, includeFolder, includeExtension, prefix);                
			}
            else
            {
                // With the default prefix this gives FAT_report_ followed by the eight-digit local
                // date; includeFolder has no effect on this branch.
                outputFile = string.Format("{0}_{1}", prefix, DateTime.Now.ToString("yyyyMMdd"));
                if (includeExtension)
                    outputFile += ".pdf";
            }

            return outputFile;
        }

        /// <summary>
        /// Builds customerId_objectId, made safe for a file name, and places it under a
        /// model-specific folder of a fixed base directory when includeFolder is set. A null
        /// customerId instead gives prefix_objectId_yyyyMMdd with no folder and no character
        /// replacement; an empty customerId still takes the first branch.
        /// </summary>
        public static string FATPath(GALRITIXDeviceModel model, string customerId, string objectId, bool includeFolder = true, bool includeExtension = false, string prefix = "FAT_report")
        {
            string outputFile = string.Empty;

            if (customerId != null)
            {
                // Example: customer C12/3 and object 7 give C12/3_7, which ValidateFilename turns
                // into C12_3_7; a null objectId adds nothing after the underscore.
                outputFile = customerId + "_" + objectId;

                ValidateFilename(ref outputFile);

                string folder = null;

                // Groups of models share one sub-folder, with several case labels falling through
                // to a single assignment.
                switch (model)
                {                
                    case GALRITIXDeviceModel.ACE2240:
                    case GALRITIXDeviceModel.ACE5640:
                        folder = @"02. Compact\02. Keurdocumenten";
                        break;
                    case GALRITIXDeviceModel.ACE1140:
                    case GALRITIXDeviceModel.ACE5040:
                    case GALRITIXDeviceModel.ACE6040:
                    case GALRITIXDeviceModel.ACE6044:
                    case GALRITIXDeviceModel.ACE6140:
                    case GALRITIXDeviceModel.ACE6144:
                    case GALRITIXDeviceModel.ACE1180:
                    case GALRITIXDeviceModel.ACE1185:
                    case GALRITIXDeviceModel.ACE1280:
                    case GALRITIXDeviceModel.ACE1285:                    
                    case GALRITIXDeviceModel.ACE6082_HWLINT:                    
                    case GALRITIXDeviceModel.ACE6082_HWRINT:                    
                    case GALRITIXDeviceModel.ACE6026_EXTERNAL:                    
                    case GALRITIXDeviceModel.ACE6028_EXTERNAL:                    
                    case GALRITIXDeviceModel.ACE6026_INTERNAL:                    
                    case GALRITIXDeviceModel.ACE6028_INTERNAL:                    
                    case GALRITIXDeviceModel.ACE6026B_INTERNAL:
                    case GALRITIXDeviceModel.ACE6026B_EXTERNAL:                   
                    case GALRITIXDeviceModel.ACE6046_EXTERNAL:                    
                    case GALRITIXDeviceModel.ACE6048_EXTERNAL: 
                        folder = @"05. Twin\02. Keurdocumenten";
                        break;

                    //PPU
                    case GALRITIXDeviceModel.ACE2214:
                    case GALRITIXDeviceModel.ACE2220: 
                        folder = @"01. EVe\02. Keurdocumenten";
                        break;
                        
                    case GALRITIXDeviceModel.ACE6214_1: 
                    case GALRITIXDeviceModel.ACE6214_3: 
                    case GALRITIXDeviceModel.ACE6214_1_V2: 
                    case GALRITIXDeviceModel.ACE6214_3_V2: 
                    case GALRITIXDeviceModel.ACE6214_1_V2_WM:
                    case GALRITIXDeviceModel.ACE6214_3_V2_WM:
                    case GALRITIXDeviceModel.ACE6214_1_IL: 
                    case GALRITIXDeviceModel.ACE6214_3_IL:

                    case GALRITIXDeviceModel.ACE6214B_1_V1_0:
                    case GALRITIXDeviceModel.ACE6214B_3_V1_0:
                    case GALRITIXDeviceModel.ACE6214B_1_V1_0_WM:
                    case GALRITIXDeviceModel.ACE6214B_3_V1_0_WM:

                    case GALRITIXDeviceModel.ACE6314B_1_V1_0:
                    case GALRITIXDeviceModel.ACE6314B_3_V1_0:
                    case GALRITIXDeviceModel.ACE6314B_1_V1_0_WM:
                    case GALRITIXDeviceModel.ACE6314B_3_V1_0_WM:
                    case GALRITIXDeviceModel.ACE6314B_1_V1_0_AUX:

                    case GALRITIXDeviceModel.ACE6214B_1_V2_0:
                    case GALRITIXDeviceModel.ACE6214B_3_V2_0:
                    case GALRITIXDeviceModel.ACE6214B_1_V2_0_WM:
                    case GALRITIXDeviceModel.ACE6214B_3_V2_0_WM:
                    case GALRITIXDeviceModel.ACE6214B_1_V2_0_AUX:
                        
                    case GALRITIXDeviceModel.ACE6314B_1_V2_0:
                    case GALRITIXDeviceModel.ACE6314B_3_V2_0:
                    case GALRITIXDeviceModel.ACE6314B_1_V2_0_WM:
                    case GALRITIXDeviceModel.ACE6314B_3_V2_0_WM:

                    case GALRITIXDeviceModel.ACE6214B_1_V3_0:

                    case GALRITIXDeviceModel.ACE6490_CAR:
                    case GALRITIXDeviceModel.ACE6315B_1_V3_0:
                    case GALRITIXDeviceModel.ACE6315B_3_V3_0:

                    case GALRITIXDeviceModel.ACE6314B_1_V2_0_ILSMU:
                    case GALRITIXDeviceModel.ACE6314B_1_V2_0_AUX_ILSMU:
                        folder = @"01. EVe\02. Keurdocumenten";
                        break;

                    //Lolo
                    case GALRITIXDeviceModel.ACE3126:
                    case GALRITIXDeviceModel.ACE3180:
                        folder = @"06.Lolo\Keurdocumenten";
                        break;

                    //PMini
                    case GALRITIXDeviceModel.ACE1108:
                    case GALRITIXDeviceModel.ACE1112:
                    case GALRITIXDeviceModel.ACE1124:
                    case GALRITIXDeviceModel.ACE1112BEA:
                    case GALRITIXDeviceModel.ACE2105:
                    case GALRITIXDeviceModel.ACE2106:
                    case GALRITIXDeviceModel.ACE2115:
                    case GALRITIXDeviceModel.ACE2126:
                    case GALRITIXDeviceModel.ACE3205:
                    case GALRITIXDeviceModel.ACE3215:
                    case GALRITIXDeviceModel.ACE3220:                        
                    case GALRITIXDeviceModel.ACE3224:
                    case GALRITIXDeviceModel.ACE1180MINI:
                    case GALRITIXDeviceModel.ACE1280MINI:
                    case GALRITIXDeviceModel.ACE2201:
                    case GALRITIXDeviceModel.ACE2703:
                    case GALRITIXDeviceModel.ACE2703M:
                    case GALRITIXDeviceModel.ACE2211:
                    case GALRITIXDeviceModel.ACE2211_V110:
                    case GALRITIXDeviceModel.ACE2211_V111:
                    case GALRITIXDeviceModel.ACE2211_VYYY:
                    case GALRITIXDeviceModel.ACE2211M:
                    case GALRITIXDeviceModel.ACE2211M_V22:
                    case GALRITIXDeviceModel.ACE2211P:
                    case GALRITIXDeviceModel.ACE3211_10:
                    case GALRITIXDeviceModel.ACE3211_20:
                    case GALRITIXDeviceModel.ACE3211G:
                    case GALRITIXDeviceModel.ACE3735:
                    case GALRITIXDeviceModel.ACE3735M:
                    case GALRITIXDeviceModel.ACE4221_16:
                    case GALRITIXDeviceModel.ACE4221_32:
                        folder = @"07.Eve mini";
                        break;

                    case GALRITIXDeviceModel.ACE6180: 
                        folder = "Ombouw GDH";
                        break;

                    case GALRITIXDeviceModel.ACE6302_EVEFLEXI:
                    case GALRITIXDeviceModel.ACE6402_EVEFLEXI:
                        folder = "10. PG";
                        break;

                    // Models not listed get an empty folder, so Path.Combine places the file
                    // straight in the base directory.
                    default:
                        folder = "";
                        break;
                }

                // Folder strings that contain a backslash add two directory levels below the base.
                if (includeFolder)                
                {
                    //Output folder and filename		            
                    outputFile = Path.Combine(@"\\fileserver.example\Data\GALRITIX\Production\8. Productie GALRITIX keurdocumenten\02. Producten", folder, outputFile);
                }
            }
            else
                outputFile = string.Format("{0}_{1}_{2}", prefix, objectId, DateTime.Now.ToString("yyyyMMdd"));

            // Appended rather than changed, so a dotted name such as "A.B_7" keeps all of itself.
            if (includeExtension)
                outputFile += ".pdf";

            return outputFile;
        }

        /// <summary>
        /// Draws all pages into a new document, saves it to fileName and, when showReport is set,
        /// hands the path to Process.Start so the system opens it. labelSize and valueSize are
        /// block counts out of eight for single-column label/value rows; the defaults 5 and 3 fill
        /// the width.
        /// </summary>
        public void CreateReport(string fileName, string reportTitle, ReportPage[] inputPages, ReportLanguage language = ReportLanguage.NL, int labelSize = 5, int valueSize = 3, bool showReport = true)
        {   
            PdfDocument document = new PdfDocument();
            
            drawDocumentPages(inputPages, document, reportTitle, language, labelSize, valueSize);

            // Nothing is written until every page is drawn, so an exception while drawing leaves
            // no new file.
            document.Save(fileName);

            if (showReport)
                System.Diagnostics.Process.Start(fileName);
        }

        /// <summary>
        /// Shrinks a cell by s_cellPadding on each side for its text, so a 100 x 20 cell at (8, 8)
        /// yields 94 x 14 at (11, 11). XRect is a struct, so the caller's rect stays unchanged.
        /// </summary>
        protected XRect getTextRect(XRect rect)
        {
            XRect result = rect;

            result.Inflate(-s_cellPadding, -s_cellPadding);

            return result;
        }

        /// <summary>
        /// Draws the title band, the page number at bottom left and the logo on a fresh page, then
        /// returns the Y just below the title band, where content starts. With margin 8 and padding
        /// 3, the band is the bold header font height plus 6 tall, so content begins 8 points plus
        /// that height from the top.
        /// </summary>
        protected double printHeader(PdfPage page, XGraphics gfx, XTextFormatter tf, string header, string pageNumber)
        {
            // Draw white rectangle at the top of the page with the title
            XFont fntHeader = new XFont(s_fontName, s_fontSizeHeader, XFontStyleEx.Bold, m_foOptions);

            XRect rcTitle = new XRect(s_pageMargin, s_pageMargin, page.Width - 2 * s_pageMargin, fntHeader.Height + 2 * s_cellPadding);
            double curY = s_pageMargin + rcTitle.Height;
            gfx.DrawRectangle(m_colBackgroundHeader, rcTitle);

            XRect textRect = getTextRect(rcTitle);

            // Centre alignment applies to the title only; each later helper sets the alignment it
            // needs before drawing.
            tf.Alignment = XParagraphAlignment.Center;
            tf.DrawString(header, fntHeader, m_colTextHeader, textRect);

            // Draw the page number
            textRect.X = s_pageMargin;
            // textRect keeps the title band's width and height and only its position moves, so the
            // number sits s_fontHeight plus the margin above the page bottom.
            textRect.Y = page.Height - s_fontHeight - s_pageMargin;

            tf.DrawString(pageNumber, m_fntMain, m_colText, textRect, XStringFormats.TopLeft);

            // Draw the GALRITIX logo
            try
            {
                // Looks the logo up in the assembly's Properties.Resources under GALRITIX_small.
                // Any exception here is swallowed, so a missing or unreadable logo leaves the page
                // without it instead of stopping the report.
                Assembly assem = Assembly.GetExecutingAssembly();
                ResourceManager resourceManager = new ResourceManager(assem.GetName().Name + ".Properties.Resources", assem);

                Image img = (Image)resourceManager.GetObject("GALRITIX_small");
                if (img != null)
                {
                    MemoryStream png = new MemoryStream();
                    // The image is re-encoded as PNG into memory so PDFsharp can read it as an
                    // XImage.
                    img.Save(png, ImageFormat.Png);

                    XImage iLogo = XImage.FromStream(png);
                    // Drawn at its own size at the band's top-left corner, after the title text,
                    // so it lies over the title band.
                    gfx.DrawImage(iLogo, rcTitle.Left, rcTitle.Top);

                    img.Dispose();
                }
            }

            catch (Exception) 
            {
            }

            return curY;
        }
                
        /// <summary>
        /// Draws a label followed by an empty square, both measured in blocks of one eighth of the
        /// content width. The label spans checkBoxOffset blocks from startBlock, and the box starts
        /// right after it: startBlock 4 with offset 3 puts the label in blocks 4 to 7 and the box
        /// at block 7. The label gets no cell border, and y grows by one row height.
        /// </summary>
        protected void printCheckBox(PdfPage page, XGraphics gfx, XTextFormatter tf, string label, ref double y, double startBlock = 0, double checkBoxOffset = 3)
        {
            // The square's side equals the main font size, 10 points.
            const double checkBoxWidth = s_fontSize;
            const double checkBoxHeight = checkBoxWidth;
            double rowHeight = m_fntMain.Height + 2 * s_cellPadding;
            double blockSize = ((page.Width - 2 * s_pageMargin) / 8);

            //Label
            XRect rc = new XRect(s_pageMargin + startBlock * blockSize, y, blockSize * checkBoxOffset, rowHeight);
            tf.Alignment = XParagraphAlignment.Left;
            tf.DrawString(label, m_fntMain, m_colText, getTextRect(rc), XStringFormats.TopLeft);

            // Checkbox
            rc = new XRect(s_pageMargin + (startBlock + checkBoxOffset) * blockSize, y + (rowHeight - checkBoxWidth) / 2, checkBoxWidth, checkBoxHeight);
            // The square is centred vertically in the row, starting (rowHeight - 10) / 2 below y;
            // it is filled grey first and then outlined.
            gfx.DrawRectangle(m_colBackground, rc);
            gfx.DrawRectangle(XPens.Black, rc);

            y += rowHeight;
        }

        /// <summary>
        /// Draws a grey, bordered box across the full content width with one text line per
        /// non-empty line of text. Splitting on both \n and \r with RemoveEmptyEntries counts a
        /// \r\n pair once and drops blank lines, so a\r\n\r\nb gives two rows. Empty text still
        /// gets a one-line box, and y advances by the box height.
        /// </summary>
        protected void printMemo(PdfPage page, XGraphics gfx, XTextFormatter tf, string text, ref double y)
        {
            string[] rows = text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            int rowcount = Math.Max(rows.Length, 1);

            // The height is the row count times the main font height plus padding top and bottom,
            // so two rows give 2 x font height + 6.
            double memoHeight = (m_fntMain.Height * rowcount) + 2 * s_cellPadding;

            double rowContentWidth = (page.Width - 2 * s_pageMargin);
            XRect rc = new XRect(s_pageMargin, y, rowContentWidth, memoHeight);
            y += memoHeight;

            gfx.DrawRectangle(m_colBackground, rc);
            gfx.DrawRectangle(XPens.Black, rc);

            tf.Alignment = XParagraphAlignment.Left;

            XRect textRect = getTextRect(rc);

            foreach (string label in rows)
            {
                tf.DrawString(label, m_fntMain, m_colText, textRect, XStringFormats.TopLeft);
                // Each line is drawn in the same padded rect, moved down by one font height.
                textRect.Y += m_fntMain.Height;
            }
        }
                
        /// <summary>
        /// Draws a full-width white, bordered box in the section font, with the title centred, and
        /// advances y by the box height.
        /// </summary>
        protected void printSectionHeader(PdfPage page, XGraphics gfx, XTextFormatter tf, string title, ref double y)
        {
            tf.Alignment = XParagraphAlignment.Center;

            double rowWidth = page.Width - 2 * s_pageMargin;
            double rowHeight = m_fntSection.Height + (2 * s_cellPadding);
            XRect rc = new XRect(s_pageMargin, y, rowWidth, rowHeight);
            y += rowHeight;

            gfx.DrawRectangle(m_colBackgroundHeader, rc);
            gfx.DrawRectangle(XPens.Black, rc);

             // Horizontal centring comes from tf.Alignment, while XTextFormatter takes TopLeft as
             // its layout anchor.
             tf.DrawString(title, m_fntSection, m_colText, getTextRect(rc), XStringFormats.TopLeft);           
        }

        /// <summary>
        /// Draws two adjoining grey, bordered cells in one row, where a block is one eighth of the
        /// content width. The label cell is labelSize blocks wide from startBlock, and the value
        /// cell is valueSize blocks wide right after it. Example on a 595-point page: block = (595
        /// - 16) / 8 = 72.375, so the defaults 5 and 3 give cells 361.875 and 217.125 wide.
        /// </summary>
        protected void printLabelValue(PdfPage page, XGraphics gfx, XTextFormatter tf, string label, string value, ref double y, double startBlock = 0, double labelSize = 5, double valueSize = 3)
        {            
            double rowHeight = m_fntMain.Height + (2 * s_cellPadding);
            double blockSize = ((page.Width - 2 * s_pageMargin) / 8);

            // Draw Label
            XRect rc = new XRect(s_pageMargin + startBlock * blockSize, y, labelSize * blockSize, rowHeight);            
            // y is advanced before drawing, while rc keeps the old top.
            y += rowHeight;

            gfx.DrawRectangle(m_colBackground, rc);
            gfx.DrawRectangle(XPens.Black, rc);

            tf.Alignment = XParagraphAlignment.Left;
            // Line breaks in a label become " - " so the label stays on its single row.
            tf.DrawString(label.Replace("\n", " - "), m_fntMain, m_colText, getTextRect(rc), XStringFormats.TopLeft);

            // Draw value            
            rc.X += labelSize * blockSize;
            rc.Width = valueSize * blockSize;
            
            gfx.DrawRectangle(m_colBackground, rc);
            gfx.DrawRectangle(XPens.Black, rc);

            // A null value prints as an empty cell; drawDocumentPages passes null when an entry's
            // Value is not a string.
            tf.DrawString((value == null ? "" : value), m_fntMain, m_colText, getTextRect(rc), XStringFormats.TopLeft);
        }        

        /// <summary>
        /// Lays out the entries of all input pages in order onto as many PDF pages as needed. Input
        /// page boundaries start no new PDF page; only NewPage entries and overflow do. curY is the
        /// full-width cursor, and rowLeft, rowMiddle and rowRight are the per-column cursors. The
        /// column layout and column index persist across input pages.
        /// </summary>
        protected void drawDocumentPages(ReportPage[] inputPages, PdfDocument document, string title, ReportLanguage language = ReportLanguage.NL, int labelSize = 5, int valueSize = 3)
        {
            int pageindex = 1;
                        
            PdfPage p = document.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(p);
            XTextFormatter tf = new XTextFormatter(gfx);

            // Page labels are always in English (Page n), whatever the language.
            double curY = printHeader(p, gfx, tf, title, string.Format("Page {0}", pageindex));

            // Column cursors start level with curY and are only raised, never lowered, until a new
            // page resets them.
            double rowLeft = curY;    
            double rowMiddle = curY;
            double rowRight = curY;
            bool newPage = false;

            // Layout starts single-column. DoubleColumn or TripleColumn switches it and resets the
            // column index, while SingleColumn switches back without resetting it.
            ReportColumnType columnType = ReportColumnType.Single;
            int columnIndex = 0;

            foreach (ReportPage page in inputPages)
            {                
                foreach (var entry in page.Entries)
                {
                    // A null Value prints as N.V.T. in Dutch or N/A in English, and a non-string
                    // Value becomes null through the as cast.
                    string value = string.Empty;
                    if (entry.Value != null)
                        value = entry.Value as string;
                    else
                        value = language == ReportLanguage.NL ? "N.V.T." : "N/A";

                    switch (entry.Type)
                    {
                        // Layout markers draw nothing; they only choose how the following entries
                        // are placed.
                        case ReportEntryType.TripleColumn:                            
                            columnType = ReportColumnType.Triple;
                            columnIndex = 0;
                            break;

                        case ReportEntryType.DoubleColumn:                            
                            columnType = ReportColumnType.Double;
                            columnIndex = 0;
                            break;

                        case ReportEntryType.SingleColumn:
                            columnType = ReportColumnType.Single;                            
                            break;

                        case ReportEntryType.Header:
                            // Headers span the full width at curY, which already holds the deepest
                            // column. Afterwards every column cursor is lifted below the header,
                            // so the next multi-column rows start underneath it.
                            printSectionHeader(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, ref curY);

                            columnIndex = 0;

                            if (curY > rowLeft)
                                rowLeft = curY;

                            if (curY > rowMiddle)
                                rowMiddle = curY;

                            if (curY > rowRight)
                                rowRight = curY;

                            break;
                        case ReportEntryType.Comment:
                        case ReportEntryType.CustomComment:
                            printMemo(p, gfx, tf, value, ref curY);

                            // As with a header, the column index restarts and all cursors are
                            // lifted below the memo.
                            columnIndex = 0;

                            if (curY > rowLeft)
                                rowLeft = curY;

                            if (curY > rowMiddle)
                                rowMiddle = curY;

                            if (curY > rowRight)
                                rowRight = curY;

                            break;

                        case ReportEntryType.EmptyRow:
                            // Moves only curY down by one row height, leaving the column cursors
                            // in place.
                            curY += m_fntMain.Height + (2 * s_cellPadding);
                            break;

                        case ReportEntryType.NewPage:
                            // The page break itself happens in the overflow check below, after
                            // this entry.
                            newPage = true;
                            break;

                        case ReportEntryType.CheckBox:
                            // Single-column checkboxes use a 7-block label with the box in the
                            // last block. In two columns, even indexes go left with the label in
                            // blocks 0 to 3, and odd ones go right from block 4.
                            switch (columnType)
                            {
                                case ReportColumnType.Single:
                                    printCheckBox(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, ref curY, 0, 7);                                    
                                    break;

                                case ReportColumnType.Double:
                                    if (columnIndex % 2 == 1)
                                        printCheckBox(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, ref rowMiddle, 4, 3);
                                    else
                                        printCheckBox(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, ref rowLeft, 0, 3);
                                    columnIndex++;
                                    break;

                                case ReportColumnType.Triple:
                                    // sixth is 8/6 blocks, so columns start at blocks 0, 2.667 and
                                    // 5.333. Each label spans its whole 8/3-block column, and the
                                    // box sits at the start of the next column.
                                    double sixth = 8.0 / 6;

                                    if (columnIndex % 3 == 0)
                                        printCheckBox(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, ref rowLeft, 0, sixth * 2);
                                    else if (columnIndex % 3 == 1)
                                        printCheckBox(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, ref rowMiddle, sixth * 2, sixth * 2);
                                    else if (columnIndex % 3 == 2)
                                        printCheckBox(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, ref rowRight, sixth * 4, sixth * 2);

                                    columnIndex++;                                    
                                    break;
                            }                            
                            break;

                        default:
                            switch (columnType)
                            {
                                case ReportColumnType.Single:
                                    // Single-column rows use the caller's labelSize and valueSize.
                                    printLabelValue(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, value, ref curY, 0, labelSize, valueSize);
                                    break;

                                case ReportColumnType.Double:
                                    // Two columns of four blocks each, with label and value two
                                    // blocks apiece. Index parity alternates left and right, and
                                    // each column keeps its own cursor.
                                    if (columnIndex % 2 == 1)
                                        printLabelValue(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, value, ref rowMiddle, 4, 2, 2);
                                    else
                                        printLabelValue(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, value, ref rowLeft, 0, 2, 2);
                                    columnIndex++;
                                    break;

                                case ReportColumnType.Triple:
                                    // Three columns of 8/3 blocks each, with label and value 4/3
                                    // blocks apiece; index 4 lands in the middle column since 4 %
                                    // 3 is 1.
                                    double sixth = 8.0 / 6;

                                    if (columnIndex % 3 == 0)
                                        printLabelValue(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, value, ref rowLeft, 0, sixth, sixth);
                                    else if (columnIndex % 3 == 1)
                                        printLabelValue(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, value, ref rowMiddle, sixth * 2, sixth, sixth);
                                    else if (columnIndex % 3 == 2)
                                        printLabelValue(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, value, ref rowRight, sixth * 4, sixth, sixth);

                                    columnIndex++;
                                    break;

                                default:
                                    printLabelValue(p, gfx, tf, language == ReportLanguage.NL ? entry.LabelNL : entry.LabelEN, value, ref curY, 0, labelSize, valueSize);
                                    break;
                            }                            
                            break;
                    }

                    // After every entry, curY becomes the deepest column cursor, so a following
                    // full-width entry starts below all columns.
                    if (rowLeft > curY)
                        curY = rowLeft;

                    if (rowMiddle > curY)
                        curY = rowMiddle;

                    if (rowRight > curY)
                        curY = rowRight;


                    // Check if there is another page needed
                    if (curY > p.Height - 60 || newPage == true)
                    {
                        // The break is checked after drawing, so the entry that pushed curY past
                        // 60 points above the bottom stays on the old page and only later entries
                        // move to the new one.
                        pageindex++;
                        newPage = false;

                        // The new page gets its own XGraphics and formatter, and later drawing
                        // goes only to them.
                        p = document.AddPage();
                        gfx = XGraphics.FromPdfPage(p);
                        tf = new XTextFormatter(gfx);
                        curY = printHeader(p, gfx, tf, title, string.Format("Page {0}", pageindex));

                        // All column cursors restart below the new title, while the column layout
                        // and index carry over.
                        rowRight = curY;
                        rowMiddle = curY;
                        rowLeft = curY;                        
                    }
                }
            }
        }

        /// <summary>
        /// Replaces, in place through ref, every character that Path.GetInvalidFileNameChars
        /// reports for the running platform with an underscore. The Contains test reads the
        /// unchanged input while the StringBuilder collects the replacements, so a:b*c becomes
        /// a_b_c on Windows.
        /// </summary>
        public static void ValidateFilename(ref string filename)
        {
            StringBuilder sb = new StringBuilder(filename);
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                string s = c.ToString();
                if (filename.Contains(s))
                {
                    sb.Replace(s, "_");
                }
            }

            filename = sb.ToString();
        }
    }
}
