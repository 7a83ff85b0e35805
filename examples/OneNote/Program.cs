using System;
using Top2OneNoteAddIn;

namespace OneNote
{
    /// <summary>
    /// Plays OneNote 2007's part: its assembly is named OneNote, so the add-in finds this process
    /// as the dialog's owner, and it clicks the add-in's button for the page ID given as the first
    /// argument.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            IOneNoteAddIn addIn = new Top2OneNote();
            addIn.OnClick(args[0]);
        }
    }
}
