// Stand-in for AutoCAD's host program (acad.exe): `mono acad.exe <plug-in.dll> [<drawing>]` opens the
// drawing (or an empty one), loads the plug-in and runs the Windows Forms message loop. Typed lines are
// commands when none runs: a [CommandMethod] of the plug-in, LIST or QUIT; prompts read the same lines.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Host
    {
        /// <summary>The typed lines; the end of input completes it.</summary>
        public static readonly BlockingCollection<string> Input = new BlockingCollection<string>();
        static readonly List<Assembly> plugins = new List<Assembly>();
        static bool busy;

        [STAThread]
        public static void Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            // As in AutoCAD, an error in a plug-in's dialog is reported and the host goes on.
            System.Windows.Forms.Application.ThreadException += (sender, e) => Console.Write(e.Exception + "\n");
            Open(args.Length > 1 ? args[1] : null);
            Load(Assembly.LoadFrom(args[0]));
            new Thread(() =>
            {
                for (string line; (line = Console.ReadLine()) != null;) Input.Add(line);
                Input.CompleteAdding();
            }) { IsBackground = true }.Start();
            var timer = new System.Windows.Forms.Timer { Interval = 50, Enabled = true };
            timer.Tick += (sender, e) =>
            {
                if (busy) return;
                if (Input.IsCompleted) System.Windows.Forms.Application.Exit();
                else if (Input.TryTake(out string line)) Execute(line);
            };
            Console.Write("Command: ");
            System.Windows.Forms.Application.Run();
        }

        /// <summary>Waits for the next typed line, on the calling thread; null at the end of input.</summary>
        public static string ReadLine() => Input.TryTake(out string line, Timeout.Infinite) ? line : null;

        public static void Open(string drawing) => Core.Application.DocumentManager.MdiActiveDocument = new Document(drawing);

        public static void Load(Assembly plugin) => plugins.Add(plugin);

        /// <summary>Runs a command by name, in any case.</summary>
        public static void Execute(string line)
        {
            string name = line.Trim();
            if (name.Length == 0) return;
            busy = true;
            try
            {
                MethodInfo command = plugins.SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods())
                    .FirstOrDefault(m => string.Equals(m.GetCustomAttribute<CommandMethodAttribute>()?.GlobalName, name, StringComparison.OrdinalIgnoreCase));
                if (command != null)
                    command.Invoke(command.IsStatic ? null : Activator.CreateInstance(command.DeclaringType), null);
                else if (name.Equals("LIST", StringComparison.OrdinalIgnoreCase))
                    List();
                else if (name.Equals("QUIT", StringComparison.OrdinalIgnoreCase))
                    System.Windows.Forms.Application.Exit();
                else
                    Console.Write("Unknown command \"" + name + "\".");
            }
            catch (TargetInvocationException e)
            {
                Console.Write(e.InnerException);
            }
            finally
            {
                busy = false;
                Console.Write("\nCommand: ");
            }
        }

        /// <summary>Layers, block definitions, then every entity of model space.</summary>
        static void List()
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            foreach (ObjectId id in (LayerTable)db.LayerTableId.GetObject(OpenMode.ForRead))
            {
                var layer = (LayerTableRecord)id.GetObject(OpenMode.ForRead);
                Console.WriteLine("LAYER " + layer.Name + " colour " + layer.Color.ColorIndex + " " + layer.Description);
            }
            foreach (ObjectId id in (BlockTable)db.BlockTableId.GetObject(OpenMode.ForRead))
            {
                var block = (BlockTableRecord)id.GetObject(OpenMode.ForRead);
                if (!block.IsLayout) Console.WriteLine("BLOCK " + block.Name);
            }
            foreach (ObjectId id in (BlockTableRecord)db.CurrentSpaceId.GetObject(OpenMode.ForRead))
                Console.WriteLine(id.GetObject(OpenMode.ForRead));
        }
    }
}
