// The start: plays Revit's part for the add-in. It builds a small model in the Revit stand-in, reads the
// add-in manifest as Revit does, creates the named command from its assembly and runs it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

namespace WelviVio.Plumbing.Example
{
    public static class Program
    {
        /// <summary>
        /// Makes the main thread a single-threaded apartment, as Windows Forms dialogs need. With
        /// no arguments Main lists the manifest's commands; otherwise it runs the one matching the
        /// first argument, and returns 1 when none matches.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // The manifest must sit beside the executable, and each AddIn element under its root
            // describes one command.
            XElement[] commands = XDocument.Load(Path.Combine(folder, "WelviVio.Plumbing.addin")).Root.Elements("AddIn").ToArray();
            if (args.Length == 0)
            {
                foreach (XElement command in commands)
                {
                    Console.WriteLine($"{(string)command.Element("Text")}\t{(string)command.Element("FullClassName")}");
                }
                return 0;
            }
            // Matches the command's Text, the last dot-separated part of its FullClassName, or the
            // whole FullClassName, and takes the first match in manifest order: for a class
            // A.B.Run, both Run and A.B.Run select it.
            XElement chosen = commands.FirstOrDefault(c => args[0] == (string)c.Element("Text")
                || ((string)c.Element("FullClassName")).Split('.').Last() == args[0] || args[0] == (string)c.Element("FullClassName"));
            if (chosen == null)
            {
                Console.Error.WriteLine($"No command '{args[0]}' in the manifest.");
                return 1;
            }

            // The model is built first and reaches the command wrapped in ExternalCommandData.
            UIDocument uiDoc = BuildModel();
            Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, (string)chosen.Element("Assembly")));
            IExternalCommand instance = (IExternalCommand)assembly.CreateInstance((string)chosen.Element("FullClassName"));
            string message = "";
            Result result = instance.Execute(new ExternalCommandData(new UIApplication(uiDoc)), ref message, new ElementSet());
            Console.WriteLine($"Result: {result} {message}");
            // Lists the names of the elements hidden in each view after the command ran; the
            // collector has no filter, so it visits every element, views and types included.
            foreach (View view in new FilteredElementCollector(uiDoc.Document).OfClass(typeof(View)).Cast<View>())
            {
                var hidden = new FilteredElementCollector(uiDoc.Document).Where(e => e.IsHidden(view)).Select(e => e.Name);
                Console.WriteLine($"{view.Name} hides: {string.Join(", ", hidden)}");
            }
            return 0;
        }

        /// <summary>A level with its floor plan (the active view) and a 3D view; pipes of two systems at two elevations, a wall and a grid.</summary>
        private static UIDocument BuildModel()
        {
            Document doc = new Document();
            Level level = new Level(doc, "标高 1", 0);
            ViewPlan plan = new ViewPlan(doc, "楼层平面: 标高 1", ViewType.FloorPlan, level);
            new View3D(doc, "{三维}");
            doc.ActiveView = plan;
            // AddPipe looks system types up by name and throws when none matches, so they are
            // created first; the mechanical type is not a PipingSystemType, so class filters for
            // piping skip it.
            foreach (string name in new[] { "给水系统", "热水系统", "雨水系统", "污水系统", "消火栓系统" })
            {
                new PipingSystemType(doc, name);
            }
            new MechanicalSystemType(doc, "送风");
            // The last two arguments are height z and offset y: 给水系统 pipes at z 3 and 400, and a
            // 污水系统 pipe at z 3. With the plan cut at 4 and topped at 7.5, only the pipe at 400
            // lies above its range.
            AddPipe(doc, "给水系统", "给水管 低", 3, 0);
            AddPipe(doc, "给水系统", "给水管 高", 400, 5);
            AddPipe(doc, "污水系统", "污水管", 3, 10);
            new Wall(doc, Line.CreateBound(new XYZ(-20, 20, 0), new XYZ(20, 20, 0)), 10) { Name = "墙" };
            Grid.Create(doc, Line.CreateBound(new XYZ(0, -20, 0), new XYZ(0, 25, 0))).Name = "1";

            UIDocument uiDoc = new UIDocument(doc);
            uiDoc.GetOpenUIViews().Add(new UIView(plan.Id, new Autodesk.Revit.DB.Rectangle(100, 100, 500, 400), new XYZ(-20, -15, 0), new XYZ(20, 15, 0)));
            return uiDoc;
        }

        private static void AddPipe(Document doc, string system, string name, double z, double y)
        {
            ElementId systemId = new FilteredElementCollector(doc).OfClass(typeof(PipingSystemType)).First(t => t.Name == system).Id;
            Pipe pipe = new Pipe(doc, systemId, Line.CreateBound(new XYZ(-10, y, z), new XYZ(10, y, z))) { Name = name };
            // MEPCurve gives each pipe this parameter, so get_Parameter is not null here.
            pipe.get_Parameter(BuiltInParameter.RBS_ELEMENT_DESCRIPTION_PARAM).Set(system);
        }
    }
}
