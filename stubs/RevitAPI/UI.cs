// Stand-in for Revit's application and UI (Autodesk.Revit.UI, .UI.Selection, .Attributes, .ApplicationServices, .Exceptions).
// Revit is a CAD host and is not rebuilt: the host (example, tests) plays its part and queues the user's picks.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual,
        ReadOnly
    }

    public enum RegenerationOption
    {
        Manual
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
            Mode = mode;
        }

        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option)
        {
            Option = option;
        }

        public RegenerationOption Option { get; }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : Exception
    {
        public OperationCanceledException(string message) : base(message)
        {
        }
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application)
        {
            Application = application;
        }

        public UIApplication Application { get; }
    }

    public class UIApplication
    {
        public UIApplication(UIDocument activeUIDocument)
        {
            ActiveUIDocument = activeUIDocument;
        }

        public ApplicationServices.Application Application { get; } = new ApplicationServices.Application();
        public UIDocument ActiveUIDocument { get; }
    }

    public class UIDocument
    {
        private readonly List<UIView> openUIViews = new List<UIView>();

        public UIDocument(Document document)
        {
            Document = document;
        }

        public Document Document { get; }
        public Selection.Selection Selection { get; } = new Selection.Selection();

        public View ActiveView
        {
            get => Document.ActiveView;
            set => Document.ActiveView = value;
        }

        /// <summary>The open view windows; the host adds those it opens.</summary>
        public IList<UIView> GetOpenUIViews() => openUIViews;
    }

    public class UIView
    {
        private readonly Rectangle windowRectangle;
        private readonly IList<XYZ> zoomCorners;

        /// <summary>Stand-in's own: a view's window on the screen, showing the model from lowerLeft to upperRight.</summary>
        public UIView(ElementId viewId, Rectangle windowRectangle, XYZ lowerLeft, XYZ upperRight)
        {
            ViewId = viewId;
            this.windowRectangle = windowRectangle;
            zoomCorners = new List<XYZ> { lowerLeft, upperRight };
        }

        public ElementId ViewId { get; }
        public Rectangle GetWindowRectangle() => windowRectangle;
        public IList<XYZ> GetZoomCorners() => zoomCorners;
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum PickBoxStyle
    {
        Crossing,
        Enclosing,
        Directional
    }

    public class PickedBox
    {
        public PickedBox(XYZ min, XYZ max)
        {
            Min = min;
            Max = max;
        }

        public XYZ Min { get; }
        public XYZ Max { get; }
    }

    public class Selection
    {
        private List<ElementId> selected = new List<ElementId>();

        /// <summary>Stand-in's own: the user's next picks (PickedBox or XYZ), queued by the host.</summary>
        public Queue<object> QueuedPicks { get; } = new Queue<object>();

        public ICollection<ElementId> GetElementIds() => selected.ToArray();
        public void SetElementIds(ICollection<ElementId> elementIds) => selected = new List<ElementId>(elementIds);

        /// <summary>
        /// The style and prompt are ignored here, as is the prompt in PickPoint, and nothing is
        /// shown: the next queued pick is returned, and a queued item of another type throws
        /// InvalidCastException, whereas Revit shows the prompt and waits for the user to drag a
        /// box in the given style.
        /// </summary>
        public PickedBox PickBox(PickBoxStyle style, string statusPrompt) => Next<PickedBox>();
        public XYZ PickPoint(string statusPrompt) => Next<XYZ>();

        /// <summary>With nothing queued the user has pressed Esc.</summary>
        private T Next<T>()
        {
            if (QueuedPicks.Count == 0) { throw new Exceptions.OperationCanceledException("The user aborted the pick operation."); }
            return (T)QueuedPicks.Dequeue();
        }
    }
}
