// Stand-in for AutoCAD's .NET API (EditorInput): the command line reads the host's typed lines and
// selects from model space by bounding boxes, with only the members that RenmeRo calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None, OK, Cancel, Error }

    public class PromptOptions
    {
        public PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
    }

    public class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
    }

    public class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public string DefaultValue { get; set; } = "";
        public bool AllowSpaces { get; set; }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text) { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus status, Point3d value) : base(status, null) { Value = value; }
        public Point3d Value { get; }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(SelectionSet value) { Status = value == null ? PromptStatus.Error : PromptStatus.OK; Value = value; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    /// <summary>Keeps the entities whose layer is one of the filter's LayerName values.</summary>
    public class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value; }

        /// <summary>
        /// Only LayerName codes are checked and all other codes are ignored, unlike AutoCAD, which
        /// also filters on other DXF codes such as entity type.
        /// </summary>
        internal bool Accepts(Entity entity) => values.Where(v => v.TypeCode == (short)DxfCode.LayerName)
            .All(v => string.Equals((string)v.Value, entity.Layer, StringComparison.OrdinalIgnoreCase));
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }

    public class SelectionSet : ReadOnlyCollection<SelectedObject>
    {
        internal SelectionSet(IList<SelectedObject> list) : base(list) { }
    }

    public class Editor
    {
        readonly Database database;
        SelectionSet previous;
        internal Editor(Database database) { this.database = database; }

        public void WriteMessage(string message) => Console.Write(message);

        /// <summary>Takes a typed "x,y" (or "x,y,z"); an empty line or the end of input cancels.</summary>
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                WriteMessage(options.Message + ": ");
                string line = Host.ReadLine();
                if (string.IsNullOrWhiteSpace(line)) return new PromptPointResult(PromptStatus.Cancel, new Point3d());
                double[] xyz = new double[3];
                string[] parts = line.Split(',');
                if (parts.Length <= 3 && parts.Select((p, i) => double.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out xyz[i])).All(ok => ok))
                    return new PromptPointResult(PromptStatus.OK, new Point3d(xyz[0], xyz[1], xyz[2]));
                WriteMessage("\nPoint or option keyword required.");
            }
        }

        /// <summary>An empty line gives the default; without AllowSpaces the text ends at a space.</summary>
        public PromptResult GetString(PromptStringOptions options)
        {
            WriteMessage(options.Message + " <" + options.DefaultValue + ">: ");
            string line = Host.ReadLine();
            if (line == null) return new PromptResult(PromptStatus.Cancel, null);
            if (!options.AllowSpaces) line = line.Trim().Split(' ')[0];
            return new PromptResult(PromptStatus.OK, line.Length == 0 ? options.DefaultValue : line);
        }

        /// <summary>
        /// Looks only at model space, unlike AutoCAD's SelectAll, which also takes entities in
        /// paper-space layouts.
        /// </summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter) => Select(filter, e => true);

        /// <summary>
        /// Compares bounding boxes against the polygon's bounding box, unlike AutoCAD, which tests
        /// against the polygon's true outline.
        /// </summary>
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter)
            => Select(filter, Extents3d.Of(polygon).Overlaps);

        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon, SelectionFilter filter)
            => Select(filter, Extents3d.Of(polygon).Contains);

        public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
            => Select(filter, Extents3d.Of(new[] { pt1, pt2 }).Overlaps);

        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
            => Select(filter, Extents3d.Of(new[] { pt1, pt2 }).Contains);

        /// <summary>Reads two corner points and selects crossing the window between them.</summary>
        public PromptSelectionResult GetSelection(SelectionFilter filter)
        {
            PromptPointResult first = GetPoint(new PromptPointOptions("\nSelect objects, first corner"));
            if (first.Status != PromptStatus.OK) return new PromptSelectionResult(null);
            PromptPointResult second = GetPoint(new PromptPointOptions("Specify opposite corner"));
            if (second.Status != PromptStatus.OK) return new PromptSelectionResult(null);
            return SelectCrossingWindow(first.Value, second.Value, filter);
        }

        public PromptSelectionResult SelectPrevious() => new PromptSelectionResult(previous);

        PromptSelectionResult Select(SelectionFilter filter, Func<Extents3d, bool> where)
        {
            var model = (BlockTableRecord)database.CurrentSpaceId.GetObject(OpenMode.ForRead);
            var found = model.Select(id => (Entity)id.GetObject(OpenMode.ForRead))
                .Where(e => (filter == null || filter.Accepts(e)) && where(e.Extents))
                .Select(e => new SelectedObject(e.ObjectId)).ToList();
            if (found.Count == 0) return new PromptSelectionResult(null);
            previous = new SelectionSet(found);
            return new PromptSelectionResult(previous);
        }
    }
}
