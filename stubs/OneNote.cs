// Stand-in for OneNote 2007's interop assembly (Microsoft.Office.Interop.OneNote): OneNote is
// the COM host program that loads the add-in, and no registry serves it. It keeps no pages:
// UpdatePageContent writes the page XML it is handed to standard output, where OneNote would
// merge it into the page.
using System;

namespace Microsoft.Office.Interop.OneNote
{
    public enum OneNoteAddIn_Event
    {
    }

    public class ApplicationClass
    {
        public void UpdatePageContent(string bstrPageChangesXmlIn, DateTime dateExpectedLastModified)
        {
            Console.WriteLine(bstrPageChangesXmlIn);
        }
    }
}
