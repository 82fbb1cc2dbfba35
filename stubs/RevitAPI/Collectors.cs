// Stand-in for Revit's collectors, filters and transactions (Autodesk.Revit.DB): the filters really filter the model in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class ElementFilter
    {
        public abstract bool PassesElement(Element element);
    }

    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline outline;

        public BoundingBoxIntersectsFilter(Outline outline)
        {
            this.outline = outline;
        }

        public override bool PassesElement(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            return box != null && outline.Intersects(new Outline(box.Min, box.Max), 0);
        }
    }

    public class ElementMulticategoryFilter : ElementFilter
    {
        private readonly ICollection<BuiltInCategory> categories;

        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories)
        {
            this.categories = categories;
        }

        public override bool PassesElement(Element element) =>
            element.Category != null && categories.Contains((BuiltInCategory)element.Category.Id.IntegerValue);
    }

    public class ExclusionFilter : ElementFilter
    {
        private readonly ICollection<ElementId> excluded;

        public ExclusionFilter(ICollection<ElementId> excluded)
        {
            this.excluded = excluded;
        }

        public override bool PassesElement(Element element) => !excluded.Contains(element.Id);
    }

    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> elements;

        /// <summary>
        /// Iterating with no filter applied yields every element here, while Revit throws.
        /// </summary>
        public FilteredElementCollector(Document document)
        {
            elements = document.Elements;
        }

        /// <summary>The elements visible in the view: not hidden there, and not drawn in another view.</summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            View view = (View)document.GetElement(viewId);
            // Only hidden ids and owner views decide visibility here; Revit also drops elements
            // outside the view's crop and those of hidden categories.
            elements = document.Elements.Where(e => !(e is View) && !(e is ElementType) && !e.IsHidden(view)
                && (e.OwnerViewId == ElementId.InvalidElementId || e.OwnerViewId == viewId));
        }

        public FilteredElementCollector OfClass(Type type)
        {
            elements = elements.Where(type.IsInstanceOfType);
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category) =>
            WherePasses(new ElementMulticategoryFilter(new[] { category }));

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            elements = elements.Where(filter.PassesElement);
            return this;
        }

        public IList<Element> ToElements() => elements.ToList();
        public IEnumerator<Element> GetEnumerator() => elements.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum TransactionStatus
    {
        Uninitialized,
        Started,
        RolledBack,
        Committed
    }

    public class Transaction : IDisposable
    {
        private string name;
        private TransactionStatus status = TransactionStatus.Uninitialized;

        public Transaction(Document document, string name)
        {
            this.name = name;
        }

        public void SetName(string name) => this.name = name;
        public TransactionStatus GetStatus() => status;
        /// <summary>
        /// These only set the status and check neither the current state nor the document, while
        /// Revit throws for, say, Commit before Start.
        /// </summary>
        public TransactionStatus Start() => status = TransactionStatus.Started;
        public TransactionStatus Commit() => status = TransactionStatus.Committed;
        public TransactionStatus RollBack() => status = TransactionStatus.RolledBack;

        /// <summary>
        /// Does nothing, while Revit rolls back a transaction that is still started.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Rectangle
    {
        public Rectangle(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}
