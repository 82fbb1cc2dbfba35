using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Xunit;
using static WelviVio.Plumbing.Tests.TestHost;

namespace WelviVio.Plumbing.Tests
{
    /// <summary>The shortcut settings command (SettingShortcutsCommand with FormShortcutsSetting) on a copy of DrainageCmd.xml.</summary>
    public class ShortcutsTests
    {
        private readonly UIDocument uiDoc = NewModel();
        private readonly string commandsFile = Path.Combine(CopyData(), "DrainageCmd.xml");
        private readonly List<string> said = new List<string>();

        private static void Type(Form form, string command, string shortcut)
        {
            DataGridView grid = Find<DataGridView>(form, "dataGridView1");
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == command).Cells[1];
            grid.BeginEdit(true);
            grid.EditingControl.Text = shortcut;
            grid.EndEdit();
        }

        private static string[] Commands(Form form) =>
            Find<DataGridView>(form, "dataGridView1").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();

        private XElement Command(string name) => XDocument.Load(commandsFile).Root.Elements().Single(e => (string)e.Attribute("Name") == name);

        private void RunWithUser(params (string, System.Action<Form>)[] steps)
        {
            Result result = Result.Failed;
            WithUser(() => result = Run(new SettingShortcutsCommand(), uiDoc), steps);
            Assert.Equal(Result.Succeeded, result);
        }

        [Fact]
        public void OkSavesAChangedShortcutAndGivesOneToACommandThatHadNone()
        {
            uiDoc.ActiveView = Views(uiDoc.Document).OfType<View3D>().Single();

            RunWithUser(
                ("快捷键设置", form =>
                {
                    Type(form, "系统显示", "XT");
                    Type(form, "快捷键设置", "KJ");
                    Click(form, "buttonOK");
                }),
                Message(said, DialogResult.OK));

            Assert.Equal(new[] { "快捷键已保存！" }, said);
            Assert.Equal("XT", (string)Command("系统显示").Attribute("Shortkey"));
            Assert.Equal("YS", (string)Command("延伸图元").Attribute("Shortkey"));
            Assert.Equal(new[] { "Name", "Class", "Shortkey", "Path" }, Command("快捷键设置").Attributes().Select(a => a.Name.LocalName));
            Assert.Equal(new[] { "KJ", @"设置\快捷键设置" }, new[] { "Shortkey", "Path" }.Select(a => (string)Command("快捷键设置").Attribute(a)));
        }

        [Fact]
        public void APanelListsOnlyItsCommandsAndTheRootListsAll()
        {
            string[] panel = null, root = null;

            RunWithUser(("快捷键设置", form =>
            {
                TreeView tree = Find<TreeView>(form, "treeView1");
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "编辑");
                panel = Commands(form);
                tree.SelectedNode = tree.Nodes[0];
                root = Commands(form);
                Click(form, "buttonCancel");
            }));

            Assert.Equal(new[] { "延伸图元" }, panel);
            Assert.Equal(new[] { "系统显示", "延伸图元", "快捷键设置" }, root);
        }

        [Fact]
        public void ATakenShortcutAsksAndCancelClearsItLeavingTheFileAsItWas()
        {
            byte[] before = File.ReadAllBytes(commandsFile);
            object cell = null;

            RunWithUser(
                ("快捷键设置", form => Type(form, "系统显示", "YS")),
                Message(said, DialogResult.Cancel),
                ("快捷键设置", form =>
                {
                    cell = Find<DataGridView>(form, "dataGridView1").Rows[0].Cells[1].Value;
                    Click(form, "buttonCancel");
                }));

            Assert.Equal(new[] { "该快捷键已被命令“延伸图元”使用，是否替换？" }, said);
            Assert.Equal("", cell);
            Assert.Equal(before, File.ReadAllBytes(commandsFile));
        }

        [Fact]
        public void CancelAfterAChangeAsksWhetherToSave()
        {
            RunWithUser(
                ("快捷键设置", form =>
                {
                    Type(form, "系统显示", "QQ");
                    Click(form, "buttonCancel");
                }),
                Message(said, DialogResult.Yes),
                Message(said, DialogResult.OK));

            Assert.Equal(new[] { "快捷键已修改，是否保存？", "快捷键已保存！" }, said);
            Assert.Equal("QQ", (string)Command("系统显示").Attribute("Shortkey"));
        }
    }
}
