using System;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Office.Interop.OneNote;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Ink;
using System.IO;
using System.Diagnostics;


namespace Top2OneNoteAddIn
{
    /// <summary>
    /// Implementation of the IOneNoteAddIn interface.
    /// We create an Ink Analysis on the ink read from a top file and recognize the words in the ink.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Top2OneNoteAddIn.Top2OneNote")]
    [Guid("9a4c9d19-e311-489b-9f60-444cab4c72d6")]
    public class Top2OneNote : IOneNoteAddIn
    {
        public bool OnClick(string strActivePageID)
        {
            // The first OneNote process owns the dialog, so the dialog opens in front of the
            // OneNote window rather than behind it.
            Process[] processesByName = Process.GetProcessesByName("OneNote");
            
            // Returning true in every path, including cancel and failed analysis, reports the
            // click as handled.
            if (processesByName == null || processesByName.Length == 0) // OneNote isn't running... oh well
                return true;

            // We are going to introduce the dialog so that it won't be covered by the OneNote Window          
            IntPtr hwnd = processesByName[0].MainWindowHandle;

            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "top files (*.top)|*.top|All files (*.*)|*.*";
            fd.Title = "Select a top file";
            if (fd.ShowDialog(new WindowWrapper(hwnd)) != DialogResult.OK) // select the file (and its directory) via an Open File Dialog
                return true;

            InkAnalyzer analyzer = new InkAnalyzer();
            Stream filestream = new FileStream(fd.FileName, FileMode.Open, FileAccess.Read);
            BinaryReader binaryReader = new BinaryReader(filestream);
            // throw away the first 32 bytes
            byte[] header = new byte[32];
            // The 32-byte header is skipped unread. If the file is shorter than that, the loop
            // simply finds no records.
            binaryReader.Read(header, 0, header.Length);
            StylusPointCollection stylusPoints = new StylusPointCollection();

            double x = 0.0;
            double y = 0.0;
            bool point_before = false;
            while (true)
            {
                byte[] bytes = new byte[6];
                int n = binaryReader.Read(bytes, 0, bytes.Length);
                // A short read ends parsing, so a trailing partial record is dropped. Any points
                // after the last zero flag never become a stroke.
                if (n < 6)
                    break;
                // Each record is 6 bytes: byte 0 is a pen flag, bytes 1-2 and 3-4 are
                // little-endian coordinates, and the file coordinate is divided by 10. For
                // example, bytes[3]=0x10 and bytes[4]=0x02 give (2*256+16)/10 = 52.8.
                double x1 = (bytes[4]*256 + bytes[3])/10.0;
                // The y axis is flipped against 12000 so that it grows downward. A raw value of
                // 2000 gives (12000-2000)/10 = 1000.
                double y1 = (12000 - (bytes[2]*256 + bytes[1]))/10.0;
                // A zero flag ends the stroke. A zero record with no points before it adds no
                // stroke, as the Stroke constructor rejects an empty collection.
                if (bytes[0] == 0) // end of stroke
                {
                    if (stylusPoints.Count > 0)
                        analyzer.AddStroke(new Stroke(stylusPoints));

                    stylusPoints = new StylusPointCollection();
                    point_before = false;
                }
                else
                {
                    if (point_before)
                    {
                        // After the first point, the previous point is added again before the new
                        // one. A stroke therefore holds 2n-1 points for n pen-down records.
                        stylusPoints.Add(new StylusPoint(x, y));  // if only one point interpolate for second line segment
                        stylusPoints.Add(new StylusPoint(x1, y1));
                    }
                    else
                       stylusPoints.Add(new StylusPoint(x1, y1));
                    x = x1;
                    y = y1;
                    point_before = true;
                }
            }

            binaryReader.Close();

            // Analysis runs synchronously over all strokes. An unsuccessful status adds nothing to
            // the page.
            AnalysisStatus astatus = analyzer.Analyze();
            
            if (!astatus.Successful)
                return true;

            ApplicationClass onApp = new ApplicationClass();

            XNamespace oneNamespace = "http://schemas.microsoft.com/office/onenote/2007/onenote";

            // The classic way to generate XML from scratch is to use XMLDocument and XMLElement. But we are going to
            // try the alternative approached based on LINQ + XElement model as follows.
            // Please note that XNamespace implicitly converts to XName via a conversion operator. So whenever
            // an XName is expected you can provide XNamespace instead. This is the main mechanism we use when
            // creating elements in a specific namespace.
            XElement pageElement = new XElement(oneNamespace + "Page",
                                                  new XAttribute(XNamespace.Xmlns + "one", oneNamespace));
            // The ID attribute targets the active page, so only the elements built below are
            // merged into that page.
            pageElement.Add(new XAttribute("ID", strActivePageID));

            BuildXML(analyzer.RootNode, pageElement, oneNamespace);

            // DateTime.MinValue passes no last-modified time to check the update against.
            onApp.UpdatePageContent(pageElement.ToString(), DateTime.MinValue);

            return true;
        }

        public bool OnEvent(OneNoteAddIn_Event evt, string strParameter)
        {
            return true;
        }

        private void BuildXML(ContextNode contextNode, XElement xmlDocument, XNamespace oneNamespace)
        {
            foreach (ContextNode node in contextNode.SubNodes)
            {
                if (node is WritingRegionNode)
                {
                    WritingRegionNode writingRegionNode = node as WritingRegionNode;

                    // Each writing region becomes one outline at 0,0, so several regions are
                    // placed at the same spot. Its size is taken from the region bounds in ink
                    // units.
                    XElement outline = new XElement(oneNamespace + "Outline");
                    xmlDocument.Add(outline);

                    XElement position = new XElement(oneNamespace + "Position");
                    position.Add(new XAttribute("x", 0));
                    position.Add(new XAttribute("y", 0));
                    outline.Add(position);

                    XElement size = new XElement(oneNamespace + "Size");
                    size.Add(new XAttribute("width", writingRegionNode.Location.GetBounds().Width));
                    size.Add(new XAttribute("height", writingRegionNode.Location.GetBounds().Height));
                    outline.Add(size);

                    XElement oeChildren = new XElement(oneNamespace + "OEChildren");
                    outline.Add(oeChildren);

                    XElement element = new XElement(oneNamespace + "OE");
                    oeChildren.Add(element);


                    // All ink words of a region go under a single OE element.
                    BuildXMLInkWords(node, element, oneNamespace);
                }
            }
        }

        private static void BuildXMLInkWords(ContextNode contextNode, XElement xmlDocument, XNamespace oneNamespace)
        {
            // Word nodes are searched recursively through lines and paragraphs. Recursion stops at
            // an InkWordNode.
            foreach (ContextNode node in contextNode.SubNodes)
            {
                if (node is InkWordNode)
                {
                    InkWordNode inkWordNode = node as InkWordNode;

                    XElement inkWord = new XElement(oneNamespace + "InkWord");
                    inkWord.Add(new XAttribute("recognizedText", inkWordNode.GetRecognizedString()));

                    xmlDocument.Add(inkWord);
                    XElement inkWordData = new XElement(oneNamespace + "Data");
                    inkWord.Add(inkWordData);

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        // The word's strokes are saved as ink and stored as base64 in the Data
                        // element.
                        inkWordNode.Strokes.Save(memoryStream);
                        byte[] data = memoryStream.ToArray();
                        inkWordData.SetValue(Convert.ToBase64String(data));
                    }
                }

                else
                    BuildXMLInkWords(node, xmlDocument, oneNamespace);
            }
        }
    }
}
