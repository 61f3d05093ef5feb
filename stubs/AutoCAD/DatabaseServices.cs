// Stand-in for AutoCAD's .NET API (DatabaseServices): a drawing database held in memory, with only
// the members that RenmeRo and the DotNetARX replacement call. Drawing files are plain text here
// (one item a line: BLOCK <name>, TEXT <layer> <x> <y> <text>, MTEXT <layer> <x> <y> <text>),
// since nothing here can read DWG.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite, ForNotify }

    public enum DxfCode { Text = 1, LayerName = 8 }

    public enum DuplicateRecordCloning { Ignore = 1, Replace = 2 }

    public class IdMapping { }

    /// <summary>Points at the live object; transactions hand that object out.</summary>
    public struct ObjectId
    {
        internal ObjectId(DBObject obj) { Object = obj; }
        internal DBObject Object { get; }
        public static readonly ObjectId Null = new ObjectId();
        public bool IsNull => Object == null;
        public Database Database => Object?.Database;
        /// <summary>
        /// Ignores the mode and needs no open transaction, unlike AutoCAD, where ObjectId.GetObject
        /// opens through the top transaction and throws when there is none.
        /// </summary>
        public DBObject GetObject(OpenMode mode) => Object;
    }

    public class ObjectIdCollection : List<ObjectId> { }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
    }

    public class ResultBuffer
    {
        readonly TypedValue[] values;
        /// <summary>Codes 0 to 9 hold text: any other value there fails to convert, as in AutoCAD.</summary>
        public ResultBuffer(params TypedValue[] values)
        {
            if (values.Any(v => v.TypeCode >= 0 && v.TypeCode <= 9 && !(v.Value is string))) throw new InvalidCastException("Specified cast is not valid.");
            this.values = values;
        }
        public TypedValue[] AsArray() => values;
        public override string ToString() => string.Join(", ", values.Select(v => v.Value));
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max) { MinPoint = min; MaxPoint = max; }
        public Point3d MinPoint { get; }
        public Point3d MaxPoint { get; }

        internal static Extents3d Of(IEnumerable<Point3d> points) => new Extents3d(
            new Point3d(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
            new Point3d(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)));

        internal bool Overlaps(Extents3d other) => MinPoint.X <= other.MaxPoint.X && other.MinPoint.X <= MaxPoint.X
            && MinPoint.Y <= other.MaxPoint.Y && other.MinPoint.Y <= MaxPoint.Y;

        internal bool Contains(Extents3d other) => MinPoint.X <= other.MinPoint.X && other.MaxPoint.X <= MaxPoint.X
            && MinPoint.Y <= other.MinPoint.Y && other.MaxPoint.Y <= MaxPoint.Y;
    }

    public struct Extents2d
    {
        public Extents2d(Point2d min, Point2d max) { MinPoint = min; MaxPoint = max; }
        public Point2d MinPoint { get; }
        public Point2d MaxPoint { get; }
    }

    public class TransactionManager
    {
        public Transaction StartTransaction() => new Transaction();
    }

    /// <summary>Hands out the live objects, open until the transaction ends; there is no undo.</summary>
    public class Transaction : IDisposable
    {
        readonly List<DBObject> opened = new List<DBObject>();

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            id.Object.Opens++;
            if (mode == OpenMode.ForWrite) id.Object.OpenForWrite = true;
            opened.Add(id.Object);
            return id.Object;
        }

        /// <summary>
        /// Does nothing in this stub, unlike AutoCAD, which adds the new object to the transaction
        /// so that it closes with it.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
        /// <summary>
        /// Commit does nothing, and disposing never rolls back, so changes stay even without
        /// Commit; in AutoCAD, disposing an uncommitted transaction aborts its changes.
        /// </summary>
        public void Commit() { }

        public void Dispose()
        {
            foreach (DBObject obj in opened)
                if (--obj.Opens == 0) obj.OpenForWrite = false;
            opened.Clear();
        }
    }

    public class Database
    {
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            BlockTableId = Add(new BlockTable());
            LayerTableId = Add(new LayerTable());
            CurrentSpaceId = ((BlockTable)BlockTableId.Object).Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            Clayer = ((LayerTable)LayerTableId.Object).Add(new LayerTableRecord { Name = "0", Color = Color.FromColorIndex(ColorMethod.ByAci, 7) });
        }

        public ObjectId BlockTableId { get; }
        public ObjectId LayerTableId { get; }
        public ObjectId CurrentSpaceId { get; }
        public ObjectId Clayer { get; set; }
        public TransactionManager TransactionManager { get; } = new TransactionManager();

        internal ObjectId Add(DBObject obj)
        {
            obj.Database = this;
            return new ObjectId(obj);
        }

        /// <summary>Reads a drawing file of the plain-text stand-in format; a missing file throws.</summary>
        public void ReadDwgFile(string fileName, FileShare fileSharing, bool allowCPConversion, string password)
        {
            var model = (BlockTableRecord)CurrentSpaceId.Object;
            foreach (string line in File.ReadAllLines(fileName))
            {
                string[] item = line.Trim().Split(new[] { ' ' }, 5);
                if (item[0] == "BLOCK")
                    ((BlockTable)BlockTableId.Object).Add(new BlockTableRecord { Name = item[1] });
                else if (item[0] == "TEXT" || item[0] == "MTEXT")
                {
                    var position = new Point3d(double.Parse(item[2], CultureInfo.InvariantCulture), double.Parse(item[3], CultureInfo.InvariantCulture), 0);
                    model.AppendEntity(item[0] == "TEXT"
                        ? (Entity)new DBText { Layer = item[1], Position = position, TextString = item[4] }
                        : new MText { Layer = item[1], Location = position, Text = item[4] });
                }
            }
        }

        /// <summary>Copies the named block definitions into the block table that owner names.</summary>
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            // Copies only each block's name and ignores the mapping, the cloning mode and the
            // block's entities, unlike AutoCAD, which clones the whole definition and fills the
            // IdMapping.
            var table = (BlockTable)id.Object;
            foreach (ObjectId block in identifiers)
            {
                string name = ((BlockTableRecord)block.Object).Name;
                if (!table.Has(name)) table.Add(new BlockTableRecord { Name = name });
            }
        }
    }

    public class DBObject
    {
        public Database Database { get; internal set; }
        public ObjectId ObjectId => new ObjectId(this);
        public ObjectId ExtensionDictionary { get; private set; }
        internal int Opens;
        internal bool OpenForWrite;

        /// <summary>An object already open for write cannot be upgraded (eWasOpenForWrite).</summary>
        public void UpgradeOpen()
        {
            if (OpenForWrite) throw new InvalidOperationException("eWasOpenForWrite");
            OpenForWrite = true;
        }

        public void DowngradeOpen() => OpenForWrite = false;

        public void CreateExtensionDictionary()
        {
            if (ExtensionDictionary.IsNull) ExtensionDictionary = Database.Add(new DBDictionary());
        }
    }

    public class DBDictionary : DBObject
    {
        internal readonly Dictionary<string, DBObject> Entries = new Dictionary<string, DBObject>();
        public bool Contains(string entryName) => Entries.ContainsKey(entryName);
        public ObjectId GetAt(string entryName) => Entries[entryName].ObjectId;

        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            Entries[searchKey] = newValue;
            return Database.Add(newValue);
        }
    }

    public class Xrecord : DBObject
    {
        public ResultBuffer Data { get; set; }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        readonly List<SymbolTableRecord> records = new List<SymbolTableRecord>();
        public bool Has(string key) => Find(key) != null;
        /// <summary>
        /// A missing name gives an ObjectId whose IsNull is true in this stub, unlike AutoCAD,
        /// which throws eKeyNotFound.
        /// </summary>
        public ObjectId this[string key] => new ObjectId(Find(key));
        SymbolTableRecord Find(string key) => records.Find(r => string.Equals(r.Name, key, StringComparison.OrdinalIgnoreCase));

        public ObjectId Add(SymbolTableRecord value)
        {
            records.Add(value);
            return Database.Add(value);
        }

        public IEnumerator<ObjectId> GetEnumerator() => records.Select(r => r.ObjectId).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BlockTable : SymbolTable { }

    public class LayerTable : SymbolTable { }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; }
        public string Description { get; set; }
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        readonly List<Entity> entities = new List<Entity>();
        public bool IsLayout => Name == ModelSpace;

        /// <summary>An entity whose layer is unset goes on the current layer.</summary>
        public ObjectId AppendEntity(Entity entity)
        {
            if (entity.Layer == null) entity.Layer = ((LayerTableRecord)Database.Clayer.Object).Name;
            entities.Add(entity);
            return Database.Add(entity);
        }

        public IEnumerator<ObjectId> GetEnumerator() => entities.Select(e => e.ObjectId).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class Entity : DBObject
    {
        public string Layer { get; set; }
        /// <summary>An entity of a drawing must be open in a transaction to be read (eNotOpenForRead).</summary>
        public Extents3d GeometricExtents => Database == null || Opens > 0 ? Extents : throw new InvalidOperationException("eNotOpenForRead");
        internal abstract Extents3d Extents { get; }
        /// <summary>Stands in for the COM object: read through dynamic for its EntityName.</summary>
        public object AcadObject => this;
        public virtual string EntityName => "AcDb" + GetType().Name;
        protected virtual string Details => "";

        public override string ToString()
        {
            string text = EntityName + " layer " + Layer + Details;
            if (!ExtensionDictionary.IsNull)
                foreach (var entry in ((DBDictionary)ExtensionDictionary.Object).Entries)
                    text += " " + entry.Key + " [" + ((Xrecord)entry.Value).Data + "]";
            return text;
        }
    }

    public class Polyline : Entity
    {
        readonly List<Point2d> vertices = new List<Point2d>();
        readonly List<double> widths = new List<double>();
        public bool Closed { get; set; }
        public int NumberOfVertices => vertices.Count;
        public Point3d GetPoint3dAt(int index) => new Point3d(vertices[index].X, vertices[index].Y, 0);
        internal override Extents3d Extents => Extents3d.Of(Enumerable.Range(0, NumberOfVertices).Select(GetPoint3dAt));

        /// <summary>
        /// Bulge and end width are dropped, so every segment here is straight with one width,
        /// unlike AutoCAD, which stores both for each vertex.
        /// </summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            vertices.Insert(index, pt);
            widths.Insert(index, startWidth);
        }

        protected override string Details => " points " + string.Join(" ", vertices) + (Closed ? " closed" : "")
            + " width " + string.Join(",", widths.Distinct().Select(w => w.ToString(CultureInfo.InvariantCulture)));
    }

    public class DBText : Entity
    {
        public Point3d Position { get; set; }
        public string TextString { get; set; }
        public override string EntityName => "AcDbText";
        /// <summary>
        /// Text extents here are just the insertion point (the same holds for MText below), unlike
        /// AutoCAD, where they cover the drawn characters.
        /// </summary>
        internal override Extents3d Extents => new Extents3d(Position, Position);
        protected override string Details => " at " + Position + " text " + TextString;
    }

    public class MText : Entity
    {
        public Point3d Location { get; set; }
        public string Text { get; set; }
        internal override Extents3d Extents => new Extents3d(Location, Location);
        protected override string Details => " at " + Location + " text " + Text;
    }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            Name = ((BlockTableRecord)blockTableRecord.Object).Name;
        }

        public Point3d Position { get; set; }
        public string Name { get; }
        public Scale3d ScaleFactors { get; set; }
        public double Rotation { get; set; }
        internal override Extents3d Extents => new Extents3d(Position, Position);
        protected override string Details => FormattableString.Invariant($" block {Name} at {Position} scale {ScaleFactors.X} rotation {Rotation}");
    }
}
