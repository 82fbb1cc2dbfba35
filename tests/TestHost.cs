using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using WelviVio.LIB;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelviVio.Plumbing.Tests
{
    /// <summary>Plays Revit's and the user's part: a model in the Revit stand-in, a copy of the add-in's data, and answers to its dialogs.</summary>
    internal static class TestHost
    {
        /// <summary>The plan's window on the screen and the part of the model it shows: 0.1 ft a pixel.</summary>
        public static readonly Autodesk.Revit.DB.Rectangle Window = new Autodesk.Revit.DB.Rectangle(100, 100, 500, 400);

        /// <summary>Points the add-in at a fresh copy of its Data folder.</summary>
        public static string CopyData()
        {
            string source = Path.Combine(Product.InstallLocation, "Data");
            string target = Path.Combine(Path.GetTempPath(), "welvivio-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                // Strips the source folder and its separator to keep the subfolder layout under
                // the target.
                string copy = Path.Combine(target, file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // Data and user data both go to the copy, so the add-in never touches the installed
            // files.
            Product.DataLocation = Product.UserDataLocation = target;
            SystemSet.path = Path.Combine(target, "History.xml");
            return target;
        }

        /// <summary>A level, its floor plan (active, in an open window) and a 3D view.</summary>
        public static UIDocument NewModel()
        {
            Document doc = new Document();
            Level level = new Level(doc, "标高 1", 0);
            doc.ActiveView = new ViewPlan(doc, "楼层平面", ViewType.FloorPlan, level);
            new View3D(doc, "{三维}");
            UIDocument uiDoc = new UIDocument(doc);
            // The window is 400 by 300 pixels and shows 40 by 30 ft of the plan, which gives the
            // 0.1 ft per pixel of Window.
            uiDoc.GetOpenUIViews().Add(new UIView(doc.ActiveView.Id, Window, new XYZ(-20, -15, 0), new XYZ(20, 15, 0)));
            return uiDoc;
        }

        /// <summary>A pipe of the system (its type made when missing), described by the given text.</summary>
        public static Pipe AddPipe(Document doc, string system, string description, XYZ start, XYZ end)
        {
            // Reuses a system type with the same name, so all pipes of one system share a single
            // type.
            Element type = new FilteredElementCollector(doc).OfClass(typeof(PipingSystemType)).FirstOrDefault(t => t.Name == system)
                ?? new PipingSystemType(doc, system);
            Pipe pipe = new Pipe(doc, type.Id, Line.CreateBound(start, end));
            pipe.get_Parameter(BuiltInParameter.RBS_ELEMENT_DESCRIPTION_PARAM).Set(description);
            return pipe;
        }

        public static Result Run(IExternalCommand command, UIDocument uiDoc)
        {
            string message = "";
            return command.Execute(new ExternalCommandData(new UIApplication(uiDoc)), ref message, new ElementSet());
        }

        public static IEnumerable<Autodesk.Revit.DB.View> Views(Document doc) => new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.View)).Cast<Autodesk.Revit.DB.View>();

        /// <summary>
        /// Single fails the test when the control is missing or its name is duplicated.
        /// </summary>
        public static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        public static void Click(Form form, string name) => Find<Button>(form, name).PerformClick();

        /// <summary>A step that answers a message box with the given button, noting its text.</summary>
        public static (string, Action<Form>) Message(List<string> said, DialogResult answer) => ("提示", box =>
        {
            // The message text is read from the box's private field, so a box without that field
            // fails here.
            said.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            // Setting DialogResult closes the modal box and lets the command go on.
            box.DialogResult = answer;
        });

        /// <summary>
        /// Runs the action while the user works the dialogs it opens: each step waits for the newest open form
        /// to bear its title, then acts on it. Steps left over, or a dialog nobody closes in time, fail the test.
        /// </summary>
        public static void WithUser(Action action, params (string Title, Action<Form> Act)[] steps)
        {
            Queue<(string Title, Action<Form> Act)> queue = new Queue<(string Title, Action<Form> Act)>(steps);
            DateTime deadline = DateTime.Now.AddSeconds(30);
            // Stops the timer from handing out a second step before the last one has run on its
            // form.
            bool pending = false;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    // Forms that already have a result are closing, so only the newest visible one
                    // still awaiting a result counts.
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.DialogResult == DialogResult.None);
                    if (DateTime.Now > deadline)
                    {
                        // After the deadline every dialog is closed so the action returns, and the
                        // leftover steps then fail the test.
                        top?.Close();
                    }
                    else if (!pending && top != null && queue.Count > 0 && top.Text == queue.Peek().Title)
                    {
                        pending = true;
                        Action<Form> act = queue.Dequeue().Act;
                        // Queued on the form's message loop so the tick handler returns before the
                        // step acts.
                        top.BeginInvoke((Action)(() =>
                        {
                            pending = false;
                            act(top);
                        }));
                    }
                };
                timer.Start();
                // The timer only ticks while a message loop runs, and here the modal dialogs this
                // action opens provide that loop.
                action();
            }
            Assert.Empty(queue);
        }
    }
}
