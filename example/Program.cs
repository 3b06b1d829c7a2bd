/*
 * Sets the customer and object ids of a LAN device, derives a report file name from them, lays out
 * two report pages as lists of typed entries, and has ReportGenerator write both pages to that
 * file before printing the name.
 */
using System;
using AlveZa;
using GALRITIXNetwork;

namespace Example
{
    /// <summary>
    /// Names a FAT report for a device and writes it in the current folder.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            GALRITIXLanDevice device = new GALRITIXLanDevice(GALRITIXDeviceModel.ACE2240);
            // The customer and object ids set here are what GetFATPath reads back to build the
            // file name.
            device.SetPropertyString((ushort)GALRITIXProperty.CustomerId, "C42");
            device.SetPropertyString((ushort)GALRITIXProperty.ObjectId, "OBJ7");

            // With the folder flag false and the extension flag true, the name is the two ids
            // joined by an underscore plus ".pdf", here C42_OBJ7.pdf, so the report is written in
            // the current folder.
            string fileName = ReportGenerator.GetFATPath(device, false, true);

            ReportPage general = new ReportPage("Algemeen", "General");
            // Each entry carries two label texts, while the DoubleColumn, SingleColumn, NewPage
            // and Comment entries take none; the serial number field is given a null Value.
            general.Entries = new[]
            {
                new ReportEntry(ReportEntryType.Header, "Algemeen", "General"),
                new ReportEntry(ReportEntryType.Field, "Klant", "Customer") { Value = "C42" },
                new ReportEntry(ReportEntryType.Field, "Object", "Object") { Value = "OBJ7" },
                new ReportEntry(ReportEntryType.Field, "Serienummer", "Serial number") { Value = null },
                new ReportEntry(ReportEntryType.Header, "Metingen", "Measurements"),
                new ReportEntry(ReportEntryType.DoubleColumn),
                new ReportEntry(ReportEntryType.Field, "Spanning", "Voltage") { Value = "230 V" },
                new ReportEntry(ReportEntryType.Field, "Stroom", "Current") { Value = "16 A" },
                new ReportEntry(ReportEntryType.CheckBox, "Aarding", "Earthing"),
                new ReportEntry(ReportEntryType.CheckBox, "Isolatie", "Insulation"),
                new ReportEntry(ReportEntryType.SingleColumn),
                new ReportEntry(ReportEntryType.Comment) { Value = "Tested at the factory.\nNo remarks." },
                new ReportEntry(ReportEntryType.NewPage),
            };

            ReportPage approval = new ReportPage("Goedkeuring", "Approval");
            approval.Entries = new[]
            {
                new ReportEntry(ReportEntryType.Header, "Goedkeuring", "Approval"),
                new ReportEntry(ReportEntryType.Username, "Getest door", "Tested by") { Value = "J. Jansen" },
            };

            new ReportGenerator().CreateReport(fileName, "FAT report", new[] { general, approval }, ReportLanguage.EN, showReport: false);

            Console.WriteLine(fileName);
        }
    }
}
