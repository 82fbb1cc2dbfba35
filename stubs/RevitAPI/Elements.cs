// Stand-in for Revit's model (Autodesk.Revit.DB): a Document holds its elements by id, and each element its own geometry.
// No undo and no regeneration: the host builds the model with the constructors below, and groups with Document.Create, as in Revit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Walls = -2000011,
        OST_Floors = -2000032,
        OST_Ceilings = -2000038,
        OST_Doors = -2000023,
        OST_Windows = -2000014,
        OST_Columns = -2000100,
        OST_StructuralFraming = -2001320,
        OST_Levels = -2000240,
        OST_Grids = -2000220,
        OST_Views = -2000279,
        OST_Cameras = -2000500,
        OST_Lines = -2000051,
        OST_DetailComponents = -2002000,
        OST_IOSModelGroups = -2000095,
        OST_GenericModel = -2000151,
        OST_PipeCurves = -2008044,
        OST_PipeFitting = -2008049,
        OST_PipeAccessory = -2008055,
        OST_FlexPipeCurves = -2008050,
        OST_PlumbingFixtures = -2001160,
        OST_Sprinklers = -2008099,
        OST_MechanicalEquipment = -2001140,
        OST_DuctCurves = -2008000,
        OST_PipeTags = -2008047
    }

    public enum BuiltInParameter
    {
        RBS_ELEMENT_DESCRIPTION_PARAM,
        ALL_MODEL_INSTANCE_COMMENTS,
        GRID_BUBBLE_END_1,
        GRID_BUBBLE_END_2
    }

    public enum ViewType
    {
        Undefined,
        FloorPlan,
        CeilingPlan,
        EngineeringPlan,
        AreaPlan,
        Section,
        Elevation,
        ThreeD,
        DraftingView
    }

    public enum PlanViewPlane
    {
        TopClipPlane,
        CutPlane,
        BottomClipPlane,
        ViewDepthPlane
    }

    public class ElementId : IEquatable<ElementId>
    {
        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public static ElementId InvalidElementId => new ElementId(-1);
        public int IntegerValue { get; }

        public bool Equals(ElementId other) => other is object && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public class Category
    {
        internal Category(BuiltInCategory category)
        {
            Id = new ElementId((int)category);
            Name = category.ToString();
        }

        public ElementId Id { get; }
        public string Name { get; }
    }

    public class Categories
    {
    }

    public class Settings
    {
        /// <summary>
        /// Holds no categories in this stub, unlike Revit's Categories, which lists the document's
        /// categories.
        /// </summary>
        public Categories Categories { get; } = new Categories();
    }

    public class Parameter
    {
        private object value;

        public string AsString() => value as string;
        public int AsInteger() => value is int i ? i : 0;

        public bool Set(string text)
        {
            value = text;
            return true;
        }

        public bool Set(int number)
        {
            value = number;
            return true;
        }
    }

    public class Document
    {
        private readonly Dictionary<int, Element> elements = new Dictionary<int, Element>();
        private int nextId = 1;

        public Document()
        {
            Create = new Autodesk.Revit.Creation.Document(this);
        }

        public Settings Settings { get; } = new Settings();
        public Autodesk.Revit.Creation.Document Create { get; }
        public View ActiveView { get; set; }

        internal IEnumerable<Element> Elements => elements.Values.ToList();

        internal ElementId Add(Element element)
        {
            ElementId id = new ElementId(nextId++);
            elements[id.IntegerValue] = element;
            return id;
        }

        public Element GetElement(ElementId id) => id is object && elements.TryGetValue(id.IntegerValue, out Element element) ? element : null;

        /// <summary>
        /// Removes only this element and returns its id alone, while Revit also deletes dependent
        /// elements and returns their ids too.
        /// </summary>
        public ICollection<ElementId> Delete(ElementId id)
        {
            elements.Remove(id.IntegerValue);
            return new List<ElementId> { id };
        }

        public void Regenerate()
        {
        }
    }

    public class Element
    {
        private readonly Dictionary<BuiltInParameter, Parameter> parameters = new Dictionary<BuiltInParameter, Parameter>();
        private readonly BuiltInCategory category;
        private ElementId typeId = ElementId.InvalidElementId;

        public Element(Document document, BuiltInCategory category)
        {
            Document = document;
            this.category = category;
            Id = document.Add(this);
        }

        public Document Document { get; }
        public ElementId Id { get; }
        public virtual string Name { get; set; } = "";
        public Category Category => category == BuiltInCategory.INVALID ? null : new Category(category);
        public Location Location { get; protected set; }
        public ElementId OwnerViewId { get; protected set; } = ElementId.InvalidElementId;

        public ElementId GetTypeId() => typeId;

        public ElementId ChangeTypeId(ElementId newTypeId)
        {
            typeId = newTypeId;
            return Id;
        }

        public Parameter get_Parameter(BuiltInParameter parameterId) => parameters.TryGetValue(parameterId, out Parameter p) ? p : null;

        /// <summary>Stand-in's own: gives the element a parameter, as its family would.</summary>
        public Parameter AddParameter(BuiltInParameter parameterId) => parameters[parameterId] = new Parameter();

        public bool IsHidden(View view) => view.HiddenIds.Contains(Id);

        /// <summary>
        /// The view argument is ignored here, while Revit gives the element's box in that view when
        /// one is passed.
        /// </summary>
        public BoundingBoxXYZ get_BoundingBox(View view) => BoundingBoxXYZ.Around(Extent());

        /// <summary>The points that bound the element's geometry.</summary>
        internal virtual IEnumerable<XYZ> Extent()
        {
            if (Location is LocationCurve curve) { return curve.Curve.Tessellate(); }
            if (Location is LocationPoint point) { return new[] { point.Point }; }
            return null;
        }

        internal virtual void Translate(XYZ vector) => Location?.Move(vector);
    }

    public class ElementType : Element
    {
        public ElementType(Document document, string name) : base(document, BuiltInCategory.INVALID)
        {
            Name = name;
        }
    }

    public abstract class Location
    {
        public abstract bool Move(XYZ translation);
    }

    public class LocationPoint : Location
    {
        public LocationPoint(XYZ point)
        {
            Point = point;
        }

        public XYZ Point { get; set; }

        public override bool Move(XYZ translation)
        {
            Point += translation;
            return true;
        }
    }

    public class LocationCurve : Location
    {
        private readonly Element owner;

        public LocationCurve(Element owner, Curve curve)
        {
            this.owner = owner;
            Curve = curve;
        }

        public Curve Curve { get; set; }

        public override bool Move(XYZ translation)
        {
            Curve = Curve.CreateTransformed(Transform.CreateTranslation(translation));
            return true;
        }

        /// <summary>The elements whose curve has an end at this curve's end.</summary>
        public IList<Element> get_ElementsAtJoin(int end)
        {
            XYZ point = Curve.GetEndPoint(end);
            return owner.Document.Elements
                .Where(e => e.Location is LocationCurve other && other.Curve.IsBound
                    && (other.Curve.GetEndPoint(0).IsAlmostEqualTo(point, 1e-6) || other.Curve.GetEndPoint(1).IsAlmostEqualTo(point, 1e-6)))
                .ToList();
        }
    }

    public class Level : Element
    {
        public Level(Document document, string name, double elevation) : base(document, BuiltInCategory.OST_Levels)
        {
            Name = name;
            Elevation = elevation;
        }

        public double Elevation { get; set; }
        public double ProjectElevation => Elevation;
    }

    public class View : Element
    {
        internal readonly HashSet<ElementId> HiddenIds = new HashSet<ElementId>();

        public View(Document document, string name, ViewType viewType) : base(document, BuiltInCategory.OST_Views)
        {
            Name = name;
            ViewType = viewType;
        }

        public ViewType ViewType { get; }
        public XYZ RightDirection { get; set; } = XYZ.BasisX;
        public XYZ UpDirection { get; set; } = XYZ.BasisY;
        public XYZ ViewDirection { get; set; } = XYZ.BasisZ;

        public void HideElements(ICollection<ElementId> elementIds) => HiddenIds.UnionWith(elementIds);
        public void UnhideElements(ICollection<ElementId> elementIds) => HiddenIds.ExceptWith(elementIds);
        internal override IEnumerable<XYZ> Extent() => null;
    }

    public class View3D : View
    {
        public View3D(Document document, string name) : base(document, name, ViewType.ThreeD)
        {
        }
    }

    public class PlanViewRange
    {
        private readonly Dictionary<PlanViewPlane, ElementId> levels = new Dictionary<PlanViewPlane, ElementId>();
        private readonly Dictionary<PlanViewPlane, double> offsets = new Dictionary<PlanViewPlane, double>();

        public ElementId GetLevelId(PlanViewPlane plane) => levels.TryGetValue(plane, out ElementId id) ? id : ElementId.InvalidElementId;
        public double GetOffset(PlanViewPlane plane) => offsets.TryGetValue(plane, out double offset) ? offset : 0;
        public void SetLevelId(PlanViewPlane plane, ElementId levelId) => levels[plane] = levelId;
        public void SetOffset(PlanViewPlane plane, double offset) => offsets[plane] = offset;
    }

    public class ViewPlan : View
    {
        private readonly PlanViewRange viewRange = new PlanViewRange();

        /// <summary>A plan of the level, cut 4 ft above it and seen down to the level itself.</summary>
        public ViewPlan(Document document, string name, ViewType viewType, Level level) : base(document, name, viewType)
        {
            foreach (PlanViewPlane plane in Enum.GetValues(typeof(PlanViewPlane)))
            {
                viewRange.SetLevelId(plane, level.Id);
            }
            viewRange.SetOffset(PlanViewPlane.CutPlane, 4);
            viewRange.SetOffset(PlanViewPlane.TopClipPlane, 7.5);
        }

        /// <summary>
        /// Returns the live range, so edits take effect at once; in Revit, edits to the returned
        /// range apply only after SetViewRange.
        /// </summary>
        public PlanViewRange GetViewRange() => viewRange;
    }

    public class Wall : Element
    {
        public Wall(Document document, Line line, double height) : base(document, BuiltInCategory.OST_Walls)
        {
            Location = new LocationCurve(this, line);
            Height = height;
        }

        public double Height { get; }

        internal override IEnumerable<XYZ> Extent() => base.Extent().SelectMany(p => new[] { p, p + XYZ.BasisZ * Height });
    }

    public class Floor : Element
    {
        /// <summary>
        /// A floor here has no location or geometry, so its Extent is null, while Revit floors have
        /// a boundary and a solid.
        /// </summary>
        public Floor(Document document) : base(document, BuiltInCategory.OST_Floors)
        {
        }
    }

    public class Ceiling : Element
    {
        public Ceiling(Document document) : base(document, BuiltInCategory.OST_Ceilings)
        {
        }
    }

    public class FamilyInstance : Element
    {
        private readonly double size;

        /// <summary>An instance of the category, a cube of the given size centred on the point.</summary>
        public FamilyInstance(Document document, BuiltInCategory category, XYZ point, double size) : base(document, category)
        {
            Location = new LocationPoint(point);
            this.size = size;
        }

        /// <summary>Stand-in's own: a curve-based instance of the category, such as a beam, along the line.</summary>
        public FamilyInstance(Document document, BuiltInCategory category, Line line) : base(document, category)
        {
            Location = new LocationCurve(this, line);
        }

        internal override IEnumerable<XYZ> Extent()
        {
            if (Location is LocationCurve) { return base.Extent(); }
            XYZ half = new XYZ(size, size, size) / 2;
            XYZ point = ((LocationPoint)Location).Point;
            return new[] { point - half, point + half };
        }
    }

    public class CurveElement : Element
    {
        public CurveElement(Document document, Curve curve) : base(document, BuiltInCategory.OST_Lines)
        {
            Location = new LocationCurve(this, curve);
        }
    }

    public class GridType : ElementType
    {
        public GridType(Document document, string name) : base(document, name)
        {
            AddParameter(BuiltInParameter.GRID_BUBBLE_END_1).Set(0);
            AddParameter(BuiltInParameter.GRID_BUBBLE_END_2).Set(0);
        }
    }

    public class Grid : Element
    {
        private Grid(Document document, Curve curve) : base(document, BuiltInCategory.OST_Grids)
        {
            Curve = curve;
            GridType type = document.Elements.OfType<GridType>().FirstOrDefault() ?? new GridType(document, "Grid");
            ChangeTypeId(type.Id);
        }

        public static Grid Create(Document document, Line line) => new Grid(document, line);

        public Curve Curve { get; private set; }

        internal override IEnumerable<XYZ> Extent() => Curve.Tessellate();
        internal override void Translate(XYZ vector) => Curve = Curve.CreateTransformed(Transform.CreateTranslation(vector));
    }

    public class Group : Element
    {
        private readonly List<ElementId> members;

        internal Group(Document document, ICollection<ElementId> memberIds) : base(document, BuiltInCategory.OST_IOSModelGroups)
        {
            members = memberIds.ToList();
            AddParameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
        }

        public ICollection<ElementId> GetMemberIds() => members.ToList();

        public ICollection<ElementId> UngroupMembers()
        {
            Document.Delete(Id);
            return GetMemberIds();
        }

        internal override IEnumerable<XYZ> Extent() => members.SelectMany(id => Document.GetElement(id)?.Extent() ?? Enumerable.Empty<XYZ>());

        internal override void Translate(XYZ vector) => members.ForEach(id => Document.GetElement(id)?.Translate(vector));
    }

    public class FilledRegion : Element
    {
        private List<CurveLoop> boundaries;

        private FilledRegion(Document document, ElementId typeId, ElementId viewId, IList<CurveLoop> boundaries) : base(document, BuiltInCategory.OST_DetailComponents)
        {
            ChangeTypeId(typeId);
            OwnerViewId = viewId;
            this.boundaries = boundaries.ToList();
        }

        public static FilledRegion Create(Document document, ElementId typeId, ElementId viewId, IList<CurveLoop> boundaries) => new FilledRegion(document, typeId, viewId, boundaries);

        public IList<CurveLoop> GetBoundaries() => boundaries.ToList();

        internal override IEnumerable<XYZ> Extent() => boundaries.SelectMany(loop => loop.SelectMany(c => c.Tessellate()));

        internal override void Translate(XYZ vector)
        {
            Transform move = Transform.CreateTranslation(vector);
            boundaries = boundaries.Select(loop =>
            {
                CurveLoop moved = new CurveLoop();
                foreach (Curve curve in loop) { moved.Append(curve.CreateTransformed(move)); }
                return moved;
            }).ToList();
        }
    }

    public class IndependentTag : Element
    {
        /// <summary>Stand-in's own: a tag in the view, its head at the point.</summary>
        public IndependentTag(Document document, ElementId viewId, XYZ headPosition) : base(document, BuiltInCategory.OST_PipeTags)
        {
            OwnerViewId = viewId;
            TagHeadPosition = headPosition;
        }

        public XYZ TagHeadPosition { get; set; }

        internal override IEnumerable<XYZ> Extent() => new[] { TagHeadPosition };
        internal override void Translate(XYZ vector) => TagHeadPosition += vector;
    }

    public class Connector
    {
        private readonly MEPCurve owner;
        private readonly int end;

        internal Connector(MEPCurve owner, int end)
        {
            this.owner = owner;
            this.end = end;
        }

        public bool IsConnected => ConnectedTo != null;
        internal Connector ConnectedTo { get; private set; }

        private Curve Curve => ((LocationCurve)owner.Location).Curve;
        public XYZ Origin => Curve.GetEndPoint(end);

        /// <summary>At the connector's origin, its Z axis pointing out of the curve's end.</summary>
        public Transform CoordinateSystem =>
            new Transform { Origin = Origin, BasisZ = (Curve.GetEndPoint(end) - Curve.GetEndPoint(1 - end)).Normalize() };

        public void ConnectTo(Connector other)
        {
            ConnectedTo = other;
            other.ConnectedTo = this;
        }
    }

    public class ConnectorManager
    {
        internal ConnectorManager(MEPCurve owner)
        {
            Connectors = new ConnectorSet(new Connector(owner, 0), new Connector(owner, 1));
        }

        public ConnectorSet Connectors { get; }
    }

    public class ConnectorSet : System.Collections.IEnumerable
    {
        private readonly Connector[] items;

        internal ConnectorSet(params Connector[] connectors)
        {
            items = connectors;
        }

        public System.Collections.IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class MEPCurve : Element
    {
        public MEPCurve(Document document, BuiltInCategory category, Line line) : base(document, category)
        {
            Location = new LocationCurve(this, line);
            ConnectorManager = new ConnectorManager(this);
            AddParameter(BuiltInParameter.RBS_ELEMENT_DESCRIPTION_PARAM).Set("");
        }

        public ConnectorManager ConnectorManager { get; }
    }

    public class ElementSet : System.Collections.IEnumerable
    {
        private readonly List<Element> items = new List<Element>();

        public int Size => items.Count;

        public bool Insert(Element element)
        {
            if (items.Contains(element)) { return false; }
            items.Add(element);
            return true;
        }

        public System.Collections.IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public static class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementId, XYZ translation) => document.GetElement(elementId).Translate(translation);

        public static void MoveElements(Document document, ICollection<ElementId> elementIds, XYZ translation)
        {
            foreach (ElementId id in elementIds) { MoveElement(document, id, translation); }
        }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class PipingSystemType : ElementType
    {
        public PipingSystemType(Document document, string name) : base(document, name)
        {
        }
    }

    public class Pipe : MEPCurve
    {
        /// <summary>Stand-in's own: a pipe of the system type along the line.</summary>
        public Pipe(Document document, ElementId systemTypeId, Line line) : base(document, BuiltInCategory.OST_PipeCurves, line)
        {
            SystemTypeId = systemTypeId;
        }

        public ElementId SystemTypeId { get; }
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class MechanicalSystemType : ElementType
    {
        public MechanicalSystemType(Document document, string name) : base(document, name)
        {
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    /// <summary>Revit's factory for new elements.</summary>
    public class Document
    {
        private readonly Autodesk.Revit.DB.Document document;

        internal Document(Autodesk.Revit.DB.Document document)
        {
            this.document = document;
        }

        public Group NewGroup(ICollection<ElementId> elementIds) => new Group(document, elementIds);
    }
}
