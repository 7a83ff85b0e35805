// Stand-in for the Windows SDK's ink analysis (the handwriting recogniser behind InkAnalyzer),
// which no registry serves. It recognises nothing: Analyze puts all the strokes into one writing
// region holding one ink word, whose recognized string is empty.
using System.Collections.Generic;

namespace System.Windows.Ink
{
    public class InkAnalyzer
    {
        private readonly ContextNode rootNode = new ContextNode(new StrokeCollection());

        public ContextNode RootNode
        {
            get { return rootNode; }
        }

        public void AddStroke(Stroke stroke)
        {
            rootNode.Strokes.Add(stroke);
        }

        public AnalysisStatus Analyze()
        {
            rootNode.SubNodes.Clear();
            if (rootNode.Strokes.Count > 0)
            {
                ContextNode writingRegion = new WritingRegionNode(rootNode.Strokes);
                writingRegion.SubNodes.Add(new InkWordNode(rootNode.Strokes));
                rootNode.SubNodes.Add(writingRegion);
            }
            return new AnalysisStatus();
        }
    }

    public class AnalysisStatus
    {
        public bool Successful
        {
            // Successful is always true in this stub, while the real AnalysisStatus returns false
            // when analysis did not succeed.
            get { return true; }
        }
    }

    public class AnalysisRegion
    {
        private readonly Rect bounds;

        internal AnalysisRegion(Rect bounds)
        {
            this.bounds = bounds;
        }

        public Rect GetBounds()
        {
            return bounds;
        }
    }

    public class ContextNode
    {
        private readonly List<ContextNode> subNodes = new List<ContextNode>();
        private readonly StrokeCollection strokes;

        internal ContextNode(StrokeCollection strokes)
        {
            this.strokes = strokes;
        }

        public List<ContextNode> SubNodes
        {
            get { return subNodes; }
        }

        public StrokeCollection Strokes
        {
            get { return strokes; }
        }

        public AnalysisRegion Location
        {
            get { return new AnalysisRegion(strokes.GetBounds()); }
        }
    }

    public class WritingRegionNode : ContextNode
    {
        internal WritingRegionNode(StrokeCollection strokes) : base(strokes)
        {
        }
    }

    public class InkWordNode : ContextNode
    {
        internal InkWordNode(StrokeCollection strokes) : base(strokes)
        {
        }

        public string GetRecognizedString()
        {
            return string.Empty;
        }
    }
}
