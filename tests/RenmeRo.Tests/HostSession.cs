/*
 * Base class for the UI tests. It runs the stub host inside the test process, loads the plug-in
 * once so that Host.Execute finds its commands, and gives each test an empty drawing. Typed lines
 * are queued in Host.Input before an action runs, so prompts find them, and that action's console
 * output is returned as a string. Modal dialogs are answered by a timer that is set up before the
 * click that opens them. Tests run one at a time because the host and Console.Out are static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host = Autodesk.AutoCAD.ApplicationServices.Host;
using RenmeRo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenmeRo.Tests
{
    /// <summary>Drives the host as a user does: typed lines, commands, the dialogs' own controls.</summary>
    public abstract class HostSession : IDisposable
    {
        static HostSession() => Host.Load(typeof(Mymainclass).Assembly);

        protected HostSession() => Host.Open(null);

        public void Dispose()
        {
            // The list is copied first, since closing a form takes it out of Application.OpenForms
            // while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            // Lines left unread are dropped, so the next test's prompts do not read them.
            while (Host.Input.TryTake(out _)) { }
        }

        /// <summary>Queues typed lines, then runs a command or clicks; returns what the command line showed.</summary>
        protected static string Type(Action action, params string[] lines)
        {
            foreach (string line in lines) Host.Input.Add(line);
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            // The console is restored in finally, so a click that throws, as in the
            // FormatException test, does not leave it redirected.
            try { action(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        protected static string Command(string name, params string[] lines) => Type(() => Host.Execute(name), lines);

        protected static IEnumerable<Control> Descendants(Control parent)
            => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        protected static T Control<T>(Form form, string name) where T : Control => Descendants(form).OfType<T>().Single(c => c.Name == name);

        protected static Form Dialog(string command = "TK")
        {
            Command(command);
            // This is taken to be the last form opened, which the command is expected to have
            // shown.
            return Application.OpenForms.Cast<Form>().Last();
        }

        /// <summary>Answers the next modal dialog, once it shows, the way a user would.</summary>
        protected static void Answer(Action<Form> answer)
        {
            // Tick fires only while a message loop runs, such as the one ShowDialog starts. The
            // timer is disposed on the first modal form it finds, so it answers only once.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (modal == null) return;
                timer.Dispose();
                answer(modal);
            };
            timer.Start();
        }

        /// <summary>Picks a folder in the folder dialog's tree, from the root file system down, then OK.</summary>
        protected static void ChooseFolder(Form dialog, string folder)
        {
            TreeView tree = Descendants(dialog).OfType<TreeView>().Single();
            TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "My Computer");
            node.Expand();
            // The walk starts at the first child of My Computer and follows the folder's
            // '/'-separated parts. Each node is expanded before its children are searched.
            node = node.Nodes[0];
            foreach (string name in folder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                node.Expand();
                node = node.Nodes.Cast<TreeNode>().Single(n => n.Text == name);
            }
            tree.SelectedNode = node;
            ((Button)dialog.AcceptButton).PerformClick();
        }

        protected static string TempFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        protected static string TempFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }
    }
}
