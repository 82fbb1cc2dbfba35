using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Plumbing.ExtendElementSet;
using WelviVio.Revit;
using Xunit;
using static WelviVio.Plumbing.Tests.TestHost;

namespace WelviVio.Plumbing.Tests
{
    /// <summary>The extend command: refused without a licence; behind the check, ExtendElementsHelper and StretchElementsJig as CommandExtend joins them.</summary>
    public class ExtendTests
    {
        private static readonly PickedBox Box = new PickedBox(new XYZ(0, 0, 0), new XYZ(10, 10, 0));
        private readonly UIDocument uiDoc = NewModel();
        private Document Doc => uiDoc.Document;

        private static void AssertAt(XYZ expected, XYZ actual) => Assert.True(expected.IsAlmostEqualTo(actual, 1e-6), $"expected {expected}, was {actual}");

        private static void AssertEnds(Curve curve, XYZ start, XYZ end)
        {
            AssertAt(start, curve.GetEndPoint(0));
            AssertAt(end, curve.GetEndPoint(1));
        }

        private static Curve CurveOf(Element element) => ((LocationCurve)element.Location).Curve;

        /// <summary>The user moves the mouse over the view's window to the model point; the overlay follows it.</summary>
        private static void MoveMouse(StretchElementsJig jig, XYZ to)
        {
            System.Drawing.Point client = jig.Revit2Client(to);
            foreach (System.Drawing.Point screen in new[] { System.Drawing.Point.Empty, new System.Drawing.Point(Window.Left + client.X, Window.Top + client.Y) })
            {
                Cursor.Position = screen;
                for (int i = 0; i < 10; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
        }

        /// <summary>What the jig, set up as CommandExtend sets it up, gives as the moving vector when the mouse is at the point.</summary>
        private XYZ Drag(ExtendElementsHelper helper, XYZ from, XYZ to)
        {
            using (StretchElementsJig jig = new StretchElementsJig(uiDoc))
            {
                jig.StartPoint = from;
                jig.OutSideLines = helper?.IntersectElemsLine;
                jig.InSideLines = helper?.InsideElemsLine;
                jig.GetHoriAndVertLines();
                MoveMouse(jig, to);
                return jig.MovingVector;
            }
        }

        private ExtendElementsHelper PickBox()
        {
            uiDoc.Selection.QueuedPicks.Enqueue(Box);
            ExtendElementsHelper helper = new ExtendElementsHelper(uiDoc);
            Assert.True(helper.SelectAndGroupExtendingElements());
            return helper;
        }

        private void Stretch(XYZ vector) => PickBox().ExtendAndMovePickedElements(vector);

        [Fact]
        public void WithoutALicenceTheCommandFailsAndLeavesTheModelAsItWas()
        {
            Element wall = new Wall(Doc, Line.CreateBound(new XYZ(-10, 5, 0), new XYZ(5, 5, 0)), 10);
            uiDoc.Selection.QueuedPicks.Enqueue(Box);
            uiDoc.Selection.QueuedPicks.Enqueue(new XYZ(5, 5, 0));
            uiDoc.Selection.QueuedPicks.Enqueue(new XYZ(10, 5, 0));

            Assert.Equal(Result.Failed, Run(new CommandExtend(), uiDoc));

            AssertEnds(CurveOf(wall), new XYZ(-10, 5, 0), new XYZ(5, 5, 0));
            Assert.Equal(3, uiDoc.Selection.QueuedPicks.Count);
        }

        [Fact]
        public void TheJobStretchesWhatCrossesTheBoxAlongTheMoveAndMovesTheRest()
        {
            Element wall = new Wall(Doc, Line.CreateBound(new XYZ(-10, 5, 0), new XYZ(5, 5, 0)), 10);
            Element pipe = AddPipe(Doc, "给水系统", "给水系统", new XYZ(-10, 3, 2), new XYZ(5, 3, 2));
            FamilyInstance fixture = new FamilyInstance(Doc, BuiltInCategory.OST_PlumbingFixtures, new XYZ(7, 7, 1), 1);
            Grid grid = Grid.Create(Doc, Line.CreateBound(new XYZ(3, -10, 0), new XYZ(3, 5, 0)));
            FamilyInstance beam = new FamilyInstance(Doc, BuiltInCategory.OST_StructuralFraming, Line.CreateBound(new XYZ(-10, 1, 3), new XYZ(5, 1, 3)));

            ExtendElementsHelper helper = PickBox();
            XYZ vector = Drag(helper, new XYZ(5, 5, 0), new XYZ(10, 5.3, 0));
            helper.ExtendAndMovePickedElements(vector);

            AssertAt(new XYZ(5, 0, 0), vector);
            AssertEnds(CurveOf(wall), new XYZ(-10, 5, 0), new XYZ(10, 5, 0));
            AssertEnds(CurveOf(pipe), new XYZ(-10, 3, 2), new XYZ(10, 3, 2));
            AssertAt(new XYZ(12, 7, 1), ((LocationPoint)fixture.Location).Point);
            AssertEnds(grid.Curve, new XYZ(8, -10, 0), new XYZ(8, 5, 0));
            AssertEnds(CurveOf(beam), new XYZ(-10, 1, 3), new XYZ(10, 1, 3));
        }

        [Fact]
        public void WhatLiesInsideIsMovedNotStretchedAndWhatCrossesAcrossTheMoveIsMoved()
        {
            Element inside = new CurveElement(Doc, Line.CreateBound(new XYZ(2, 2, 0), new XYZ(4, 2, 0)));
            Element across = new Wall(Doc, Line.CreateBound(new XYZ(6, -5, 0), new XYZ(6, 4, 0)), 10);

            Stretch(new XYZ(5, 0, 0));

            AssertEnds(CurveOf(inside), new XYZ(7, 2, 0), new XYZ(9, 2, 0));
            AssertEnds(CurveOf(across), new XYZ(11, -5, 0), new XYZ(11, 4, 0));
        }

        [Fact]
        public void AGridAlongTheMoveIsRebuiltUnderItsNameWithBothBubbles()
        {
            Grid grid = Grid.Create(Doc, Line.CreateBound(new XYZ(-10, 7, 0), new XYZ(5, 7, 0)));
            grid.Name = "A";

            Stretch(new XYZ(5, 0, 0));

            Assert.Null(Doc.GetElement(grid.Id));
            Grid rebuilt = new FilteredElementCollector(Doc).OfClass(typeof(Grid)).Cast<Grid>().Single();
            Assert.Equal("A", rebuilt.Name);
            AssertEnds(rebuilt.Curve, new XYZ(-10, 7, 0), new XYZ(10, 7, 0));
            Assert.Equal(new[] { 1, 1 }, new[] { BuiltInParameter.GRID_BUBBLE_END_1, BuiltInParameter.GRID_BUBBLE_END_2 }.Select(p => rebuilt.GetGridType().get_Parameter(p).AsInteger()));
        }

        [Fact]
        public void AFilledRegionAcrossTheBoxEdgeIsReshaped()
        {
            CurveLoop loop = new CurveLoop();
            XYZ[] corners = { new XYZ(-5, 1, 0), new XYZ(5, 1, 0), new XYZ(5, 2, 0), new XYZ(-5, 2, 0) };
            for (int i = 0; i < 4; i++)
            {
                loop.Append(Line.CreateBound(corners[i], corners[(i + 1) % 4]));
            }
            FilledRegion region = FilledRegion.Create(Doc, ElementId.InvalidElementId, Doc.ActiveView.Id, new[] { loop });

            Stretch(new XYZ(5, 0, 0));

            Assert.Null(Doc.GetElement(region.Id));
            CurveLoop reshaped = new FilteredElementCollector(Doc).OfClass(typeof(FilledRegion)).Cast<FilledRegion>().Single().GetBoundaries().Single();
            XYZ[] expected = { new XYZ(-5, 1, 0), new XYZ(10, 1, 0), new XYZ(10, 2, 0), new XYZ(-5, 2, 0) };
            Assert.Equal(4, reshaped.Count());
            foreach (var (curve, i) in reshaped.Select((c, i) => (c, i)))
            {
                AssertEnds(curve, expected[i], expected[(i + 1) % 4]);
            }
        }

        [Fact]
        public void AGroupsMembersAreStretchedOrMovedAndGroupedAgain()
        {
            Element along = new CurveElement(Doc, Line.CreateBound(new XYZ(-5, 3, 0), new XYZ(5, 3, 0)));
            Element across = new CurveElement(Doc, Line.CreateBound(new XYZ(7, 8, 0), new XYZ(7, 12, 0)));
            Group group = Doc.Create.NewGroup(new[] { along.Id, across.Id });
            group.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).Set(SN_Strings.MarkNameKey + "=给水");

            Stretch(new XYZ(5, 0, 0));

            AssertEnds(CurveOf(along), new XYZ(-5, 3, 0), new XYZ(10, 3, 0));
            AssertEnds(CurveOf(across), new XYZ(12, 8, 0), new XYZ(12, 12, 0));
            Assert.Null(Doc.GetElement(group.Id));
            Group regrouped = new FilteredElementCollector(Doc).OfClass(typeof(Group)).Cast<Group>().Single();
            Assert.Equal(new[] { along.Id, across.Id }, regrouped.GetMemberIds());
            Assert.Equal(SN_Strings.MarkNameKey + "=给水", regrouped.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS).AsString());
        }

        [Fact]
        public void TheJigSnapsToTheCrossingLinesAndTheirNormalOrElseToTheViewsAxes()
        {
            Element slanted = new CurveElement(Doc, Line.CreateBound(new XYZ(-5, -5, 0), new XYZ(5, 5, 0)));
            ExtendElementsHelper helper = PickBox();

            AssertAt(new XYZ(9, 9, 0), Drag(helper, XYZ.Zero, new XYZ(10, 8, 0)));
            AssertAt(new XYZ(-9, 9, 0), Drag(helper, XYZ.Zero, new XYZ(-8, 10, 0)));
            AssertAt(new XYZ(10, 0, 0), Drag(null, XYZ.Zero, new XYZ(10, 0.3, 0)));
            AssertAt(new XYZ(10, 4, 0), Drag(null, XYZ.Zero, new XYZ(10, 4, 0)));
        }
    }
}
