/*
 * Checks how ReportGenerator builds FAT report names from a device or from a model, customer and
 * object, and how it replaces characters not allowed in file names.
 */
using System;
using System.IO;
using AlveZa;
using GALRITIXNetwork;
using Xunit;

public class FileNameTests
{
    /// <summary>
    /// Read once when the class loads, in yyyyMMdd form, to match the date part of names built
    /// without ids.
    /// </summary>
    private static readonly string s_today = DateTime.Now.ToString("yyyyMMdd");

    [Fact]
    public void GetFATPathNamesLanDevicesByCustomerAndObjectAndOthersByDate()
    {
        GALRITIXLanDevice device = new GALRITIXLanDevice(GALRITIXDeviceModel.ACE2240);
        device.SetPropertyString((ushort)GALRITIXProperty.CustomerId, "C42");
        device.SetPropertyString((ushort)GALRITIXProperty.ObjectId, "OBJ7");

        Assert.Equal("C42_OBJ7.pdf", ReportGenerator.GetFATPath(device, false, true));
        // The default flags give a path that ends in the document folder and the name, with no
        // extension.
        Assert.EndsWith(Path.Combine(@"02. Compact\02. Keurdocumenten", "C42_OBJ7"), ReportGenerator.GetFATPath(device));

        Assert.Equal("FAT_report_" + s_today, ReportGenerator.GetFATPath(new GALRITIXDevice()));
        Assert.Equal("FAT_report_" + s_today + ".pdf", ReportGenerator.GetFATPath(new GALRITIXDevice(), true, true));
    }

    [Fact]
    public void FATPathUsesObjectAndDateWithoutCustomerAndKeepsDottedNames()
    {
        Assert.Equal("FAT_report_OBJ7_" + s_today, ReportGenerator.FATPath(GALRITIXDeviceModel.ACE2240, null, "OBJ7"));
        // The dot in A.B does not stop ".pdf" from being added.
        Assert.Equal("A.B_7.pdf", ReportGenerator.FATPath(GALRITIXDeviceModel.ACE2240, "A.B", "7", false, true));
    }

    [Fact]
    public void ValidateFilenameReplacesInvalidCharacters()
    {
        string name = "C42/OBJ7";
        ReportGenerator.ValidateFilename(ref name);
        Assert.Equal("C42_OBJ7", name);
    }
}
