using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.OneNote;

namespace Top2OneNoteAddIn
{
    /// <summary>
    /// OneNote 2007 AddIn support: Using this interface is deprecated and only allowed in OneNote 2007
    /// </summary>
    [ComVisible(true), ComImport()]
    [Guid("C9590FA7-2132-47fb-9A78-AF0BF19AF4E6")]
    public interface IOneNoteAddIn
    {
        /// <summary>
        /// Returning true reports the click as handled. The page ID is the one the content update
        /// targets.
        /// </summary>
        bool OnClick([In] string strActivePageID);
        bool OnEvent([In] OneNoteAddIn_Event evt,[In] string strParameter);
    }
}
