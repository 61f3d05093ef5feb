// Stand-in for AutoCAD's .NET API (ApplicationServices): the active document and the dialogs, with only
// the members that RenmeRo calls. AutoCAD itself cannot run here.
using System;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
        public static void ShowModelessDialog(Form formToShow) => formToShow.Show();
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; internal set; }
    }

    /// <summary>A drawing read from a stand-in drawing file, or an empty one.</summary>
    public class Document
    {
        internal Document(string drawing)
        {
            Name = drawing ?? "Drawing1.dwg";
            Database = new Database(true, false);
            if (drawing != null) Database.ReadDwgFile(drawing, FileShare.Read, true, "");
            Editor = new Editor(Database);
        }

        public string Name { get; }
        public Database Database { get; }
        public Editor Editor { get; }
        public DocumentLock LockDocument() => new DocumentLock();
    }

    public class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }

    /// <summary>Windows messages pass through no AutoCAD window here, so none is ever raised.</summary>
    public class PreTranslateMessageEventArgs : EventArgs
    {
        public MSG Message { get; }
    }

    public struct MSG
    {
        public int message;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
#pragma warning disable CS0067
        public static event EventHandler<PreTranslateMessageEventArgs> PreTranslateMessage;
#pragma warning restore CS0067
    }
}
