using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using static WelviVio.Plumbing.Tests.TestHost;
using View = Autodesk.Revit.DB.View;

namespace WelviVio.Plumbing.Tests
{
    /// <summary>The system display command (Filter) with its SystemSet dialog and the detailed settings.</summary>
    public class SystemDisplayTests
    {
        /// <summary>
        /// Revit lengths are in feet, so metres are scaled by this: 200 m is about 656.2 ft and 100
        /// m about 328.1 ft.
        /// </summary>
        private const double FeetPerMetre = 1 / 0.3048;

        private readonly UIDocument uiDoc = NewModel();
        private Document Doc => uiDoc.Document;

        public SystemDisplayTests()
        {
            // Each test works on its own fresh copy of the data, so settings one test saves to
            // History.xml never reach another.
            CopyData();
        }

        /// <summary>
        /// A final dialog step that ticks one system's box in 系统设置 and confirms it, which starts
        /// the display.
        /// </summary>
        private static (string, System.Action<Form>) Tick(string checkBox) => ("系统设置", form =>
        {
            Find<CheckBox>(form, checkBox).Checked = true;
            Click(form, "OK");
        });

        private void AssertShownInEveryView(IEnumerable<Element> shown, IEnumerable<Element> hidden)
        {
            foreach (View view in Views(Doc))
            {
                Assert.All(shown, e => Assert.False(e.IsHidden(view), $"{e.Name} hidden in {view.Name}"));
                Assert.All(hidden, e => Assert.True(e.IsHidden(view), $"{e.Name} shown in {view.Name}"));
            }
        }

        [Fact]
        public void TickingASystemShowsItsPipesInRangeAndTheWallsAndHidesTheRest()
        {
            Element coldLow = AddPipe(Doc, "给水系统", "给水系统", new XYZ(-10, 0, 3), new XYZ(10, 0, 3));
            // At 200 m this pipe lies above the cold system's stored range and must end up hidden.
            Element coldHigh = AddPipe(Doc, "给水系统", "给水系统", new XYZ(-10, 5, 200 * FeetPerMetre), new XYZ(10, 5, 200 * FeetPerMetre));
            Element sewage = AddPipe(Doc, "污水系统", "污水系统", new XYZ(-10, 10, 3), new XYZ(10, 10, 3));
            // An empty description matches no system name, so this pipe is hidden even though its
            // system type is cold water.
            Element undescribed = AddPipe(Doc, "给水系统", "", new XYZ(-10, 12, 3), new XYZ(10, 12, 3));
            undescribed.AddParameter(BuiltInParameter.RBS_ELEMENT_DESCRIPTION_PARAM);
            // A wall is not a pipe, so it must stay visible whatever is ticked.
            Element wall = new Wall(Doc, Line.CreateBound(new XYZ(-20, 20, 0), new XYZ(20, 20, 0)), 10);

            // Starts as Failed so that the assertion fails if Run never returns a value.
            Result result = Result.Failed;
            WithUser(() => result = Run(new Filter(), uiDoc), Tick("checkBoxCold"));

            Assert.Equal(Result.Succeeded, result);
            AssertShownInEveryView(new[] { coldLow, wall }, new[] { coldHigh, sewage, undescribed });
        }

        [Fact]
        public void DetailedSettingsPickNamesAndElevationsThatTheNextDisplayUses()
        {
            // At 150 m this pipe is visible only because the range below is raised to 200 m.
            Element coldHigh = AddPipe(Doc, "给水系统", "给水系统", new XYZ(-10, 5, 150 * FeetPerMetre), new XYZ(10, 5, 150 * FeetPerMetre));
            Element sewage = AddPipe(Doc, "污水系统", "污水系统", new XYZ(-10, 10, 3), new XYZ(10, 10, 3));
            Element rain = AddPipe(Doc, "雨水系统", "雨水系统", new XYZ(-10, 12, 3), new XYZ(10, 12, 3));

            WithUser(() => Run(new Filter(), uiDoc),
                ("系统设置", form => Click(form, "buttonSetParameter")),
                ("详细设置", form => Click(form, "buttonColdSelect")),
                ("系统选择", form =>
                {
                    ListBox choices = Find<ListBox>(form, "SelectSystem");
                    // Both names are moved across, and they are saved joined by a comma.
                    foreach (string name in new[] { "给水系统", "污水系统" })
                    {
                        choices.SelectedItem = name;
                        Click(form, "ToRightButton");
                    }
                    Click(form, "OkButton");
                }),
                ("详细设置", form =>
                {
                    Find<TextBox>(form, "textBoxColdBottom").Text = "0";
                    Find<TextBox>(form, "textBoxColdTop").Text = "200";
                    Click(form, "buttonOK");
                }),
                Tick("checkBoxCold"));

            XElement cold = XDocument.Load(SystemSet.path).Root.Elements().Single(e => (string)e.Attribute("Name") == "Pipe_Cold");
            Assert.Equal(new[] { "给水系统,污水系统", "0", "200" },
                new[] { "Space", "BottomDatum", "ToTheTopDatum" }.Select(a => (string)cold.Attribute(a)));
            // Sewage now counts as cold because its name was picked, while rain was not picked and
            // stays hidden.
            AssertShownInEveryView(new[] { coldHigh, sewage }, new[] { rain });
        }

        [Fact]
        public void ANonNumericElevationIsRefusedAndNothingIsWritten()
        {
            // A byte-for-byte snapshot, so any write to the file, even of the same values, fails
            // the test.
            byte[] before = File.ReadAllBytes(SystemSet.path);
            List<string> said = new List<string>();

            WithUser(() => Run(new Filter(), uiDoc),
                ("系统设置", form => Click(form, "buttonSetParameter")),
                ("详细设置", form =>
                {
                    Find<TextBox>(form, "textBoxSewageTop").Text = "十米";
                    Click(form, "buttonOK");
                }),
                Message(said, DialogResult.OK),
                ("详细设置", form => Click(form, "buttonCancel")),
                ("系统设置", form => Click(form, "buttonQuit")));

            Assert.Equal(new[] { "标高必须为数字，请重新输入" }, said);
            Assert.Equal(before, File.ReadAllBytes(SystemSet.path));
        }

        [Fact]
        public void NamesMatchWholeOrByCommaListWhenDashedAndTheLowerEndMustLieWithinTheBounds()
        {
            // The cases below assume the cold range runs from -10 m to 100 m. A pipe counts as in
            // range by its lower end only, and 0.1 ft past either bound hides it.
            double top = 100 * FeetPerMetre;
            Element[] shown =
            {
                AddPipe(Doc, "给水系统", "给水系统-1,给水系统", new XYZ(-10, 0, 3), new XYZ(10, 0, 3)),
                AddPipe(Doc, "给水系统", "给水系统", new XYZ(-10, 1, top - 0.1), new XYZ(10, 1, top - 0.1)),
                AddPipe(Doc, "给水系统", "给水系统", new XYZ(-10, 2, top - 30), new XYZ(10, 2, top + 30)),
                AddPipe(Doc, "给水系统", "给水系统", new XYZ(-10, 3, -10 * FeetPerMetre + 0.1), new XYZ(10, 3, 0))
            };
            Element[] hidden =
            {
                AddPipe(Doc, "给水系统", "给水系统-1", new XYZ(-10, 4, 3), new XYZ(10, 4, 3)),
                AddPipe(Doc, "给水系统", "给水系统,污水系统", new XYZ(-10, 5, 3), new XYZ(10, 5, 3)),
                AddPipe(Doc, "给水系统", "给水系统", new XYZ(-10, 6, top + 0.1), new XYZ(10, 6, top + 0.1)),
                AddPipe(Doc, "给水系统", "给水系统", new XYZ(-10, 7, -10 * FeetPerMetre - 0.1), new XYZ(10, 7, 0))
            };

            WithUser(() => Run(new Filter(), uiDoc), Tick("checkBoxCold"));

            AssertShownInEveryView(shown, hidden);
        }

        [Fact]
        public void WithNothingTickedOrNothingInRangeItSaysSoAndHidesNothing()
        {
            Element sewage = AddPipe(Doc, "污水系统", "污水系统", new XYZ(-10, 10, 3), new XYZ(10, 10, 3));
            List<string> said = new List<string>();

            // OK with nothing ticked gives two messages in the order asserted below. Ticking cold
            // with no cold pipe in range gives the message again and leaves the dialog open.
            WithUser(() => Run(new Filter(), uiDoc),
                ("系统设置", form => Click(form, "OK")),
                Message(said, DialogResult.OK),
                Message(said, DialogResult.OK),
                Tick("checkBoxCold"),
                Message(said, DialogResult.OK),
                ("系统设置", form => Click(form, "buttonQuit")));

            Assert.Equal(new[] { "所选系统管道标高内无构件", "请选择一个系统", "所选系统管道标高内无构件" }, said);
            // None of these outcomes may hide anything.
            AssertShownInEveryView(new[] { sewage }, new Element[0]);
        }
    }
}
