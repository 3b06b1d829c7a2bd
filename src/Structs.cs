/*
 * Data model that callers fill and pass to ReportGenerator.CreateReport: pages holding ordered
 * entries, each entry with a type, Dutch and English labels, property identifiers and a value,
 * plus enums choosing entry kind, column layout and language.
 */
using System;
using System.Windows;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Drawing.Layout;
using GALRITIXNetwork;

namespace AlveZa
{    
    public class ReportPage
    {
        /// <summary>
        /// Takes the Dutch title first, then the English one. Entries stays null here and must be
        /// set before drawing, since drawDocumentPages enumerates it.
        /// </summary>
        public ReportPage(string labelNL, string labelEN)
        {
            TitleEN = labelEN;
            TitleNL = labelNL;
        }

        public string TitleNL { get; set; }
        public string TitleEN { get; set; }
        public ReportEntry[] Entries { get; set; }
    }

    public class ReportEntry
    {
        public ReportEntry(ReportEntryType type, string labelNL = "", string labelEN = "", ushort id = 0, byte subid = 0, ushort parentId = 0, int minimumSockets = 0)
        {
            Type = type;
            LabelNL = labelNL;
            LabelEN = labelEN;

            PropertyId = id;
            PropertySubId = subid; 
            ParentPropertyId = parentId; 

            MinimumSockets = minimumSockets;
        }

        public ReportEntryType Type { get; set; }
        public string LabelNL { get; set; }
        public string LabelEN { get; set; }
        public UInt16 PropertyId { get; set; }
        public UInt16 ParentPropertyId { get; set; }
        public Byte PropertySubId { get; set; }
        /// <summary>
        /// Only string values are printed; null prints as N.V.T. or N/A.
        /// </summary>
        public object Value { get; set; }
        public int MinimumSockets { get; set; }
    }

    /// <summary>
    /// Predefines readon types
    /// </summary>
    public enum ReportEntryType
    {
        /// <summary>
        /// Members without their own case in drawDocumentPages, such as Property or Question, print
        /// as a label/value row.
        /// </summary>
        Property,
        Field,
        Dummy,
        Question,
        Comment,
        Username,
        Datetime,
        PartCode,
        OrderHeader,
        ConnectorType,
        PowerConfiguration,
        NFC1HWVersion,
        NFC1SWVersion,
        NFC2HWVersion,
        NFC2SWVersion,
        CheckBox,
        ConfidentialProp,
        Header,
        ControllerVersion,
        PowerVersion,
        CustomProperty,
        CustomComment,
        /// <summary>
        /// TripleColumn, DoubleColumn and SingleColumn draw nothing; they set the layout for the
        /// entries after them.
        /// </summary>
        TripleColumn,
        DoubleColumn,
        SingleColumn,
        EmptyRow,
        NewPage

    }

    public enum ReportColumnType
    {
        Single,
        Double,
        Triple
    }

    public enum ReportLanguage
    {
        NL,
        EN
    }
}
