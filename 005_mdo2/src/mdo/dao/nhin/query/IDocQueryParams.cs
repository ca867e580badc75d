using System;
using System.Globalization;
using veldania.med.garrolor.text;

namespace veldania.med.mdo.dao.nhin.query
{
    /// <summary>
    /// What a document query of one report type asks for, and how its answers are named.
    /// </summary>
    public interface IDocQueryParams : IParams
    {
        /// <summary>
        /// Each entry carries a class code together with its coding scheme.
        /// </summary>
        IDocumentCode[] DocumentCodes { get; }
        string[] DocumentFormatCodes { get; }
        string[] DocumentStatuses { get; }
        string ReportIdTemplate { get; }
        string ServiceDateFormat { get; }
        /// <summary>
        /// Helper used with ReportIdTemplate to build report ids.
        /// </summary>
        ISimpleTemplateHelper ReportIdTemplateHelper { get; }
        DateTimeFormatInfo Date2MdoFormatInfo { get; }
        String PatientIdRequestTemplate { get; }
    }
}
