/*
 * Renders reports into a temporary file, reopens them with PdfSharp and checks their page count
 * and the images on each page.
 */
using System.IO;
using System.Linq;
using AlveZa;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

public class ReportGeneratorTests
{
    private static PdfDocument CreateReport(params ReportEntry[] entries)
    {
        string file = Path.GetTempFileName();
        try
        {
            ReportPage page = new ReportPage("Pagina", "Page") { Entries = entries };
            new ReportGenerator().CreateReport(file, "FAT", new[] { page }, ReportLanguage.EN, showReport: false);
            // The document is opened before the finally block deletes the temporary file.
            return PdfReader.Open(file, PdfDocumentOpenMode.Import);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void CreateReportStartsNewPagesOnRequestAndWhenFullWithTheLogoOnEach()
    {
        PdfDocument document = CreateReport(
            new ReportEntry(ReportEntryType.Field, "A", "A") { Value = "1" },
            new ReportEntry(ReportEntryType.NewPage),
            new ReportEntry(ReportEntryType.Field, "B", "B"));
        // One page holds the entry before NewPage, and one holds the entry after it.
        Assert.Equal(2, document.PageCount);
        // The logo is drawn on each page.
        Assert.All(document.Pages.Cast<PdfPage>(), page => Assert.Single(page.Resources.Elements.GetDictionary("/XObject").Elements));
        // Sixty one-line fields with no NewPage entry overflow the first page and fit on a second
        // one.
        ReportEntry[] rows = Enumerable.Range(0, 60).Select(i => new ReportEntry(ReportEntryType.Field, "R" + i, "R" + i) { Value = "v" }).ToArray();
        Assert.Equal(2, CreateReport(rows).PageCount);
    }
}
