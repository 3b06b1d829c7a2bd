using System.IO;
using System.Linq;
using AlveZa;
using PdfSharp.Pdf.IO;
using Xunit;

public class ReportGeneratorTests
{
    private static int CreatedPageCount(params ReportEntry[] entries)
    {
        string file = Path.GetTempFileName();
        try
        {
            ReportPage page = new ReportPage("Pagina", "Page") { Entries = entries };
            new ReportGenerator().CreateReport(file, "FAT", new[] { page }, ReportLanguage.EN, showReport: false);
            return PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount;
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void CreateReportStartsNewPagesOnRequestAndWhenFull()
    {
        Assert.Equal(1, CreatedPageCount(new ReportEntry(ReportEntryType.Field, "A", "A") { Value = "1" }));
        Assert.Equal(2, CreatedPageCount(
            new ReportEntry(ReportEntryType.Field, "A", "A") { Value = "1" },
            new ReportEntry(ReportEntryType.NewPage),
            new ReportEntry(ReportEntryType.Field, "B", "B")));
        ReportEntry[] rows = Enumerable.Range(0, 60).Select(i => new ReportEntry(ReportEntryType.Field, "R" + i, "R" + i) { Value = "v" }).ToArray();
        Assert.Equal(2, CreatedPageCount(rows));
    }

    [Fact]
    public void ValidateFilenameReplacesInvalidCharacters()
    {
        string name = "C42/OBJ7";
        ReportGenerator.ValidateFilename(ref name);
        Assert.Equal("C42_OBJ7", name);
    }
}
