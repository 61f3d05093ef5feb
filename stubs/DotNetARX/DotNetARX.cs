// Replacement for the DotNetARX helper library: own code on the AutoCAD stand-in, with only the helpers
// that RenmeRo calls.
using System.IO;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace DotNetARX
{
    public static class LayerTools
    {
        /// <summary>Creates the layer if it is missing, then sets its colour and, when given, its description.</summary>
        public static void SetLayerColor(this Database db, string layerName, short colorIndex, string description = null)
        {
            var table = (LayerTable)db.LayerTableId.GetObject(OpenMode.ForWrite);
            ObjectId id = table.Has(layerName) ? table[layerName] : table.Add(new LayerTableRecord { Name = layerName });
            var layer = (LayerTableRecord)id.GetObject(OpenMode.ForWrite);
            layer.Color = Color.FromColorIndex(ColorMethod.ByAci, colorIndex);
            if (description != null) layer.Description = description;
        }

        public static void SetCurrentLayer(this Database db, string layerName)
        {
            var table = (LayerTable)db.LayerTableId.GetObject(OpenMode.ForRead);
            if (table.Has(layerName)) db.Clayer = table[layerName];
        }
    }

    public static class PolylineTools
    {
        /// <summary>A closed rectangle from pt1 to its opposite corner pt2, with the width on every segment.</summary>
        public static void CreateRectangle(this Polyline pline, Point2d pt1, Point2d pt2, double width = 0)
        {
            Point2d[] corners = { pt1, new Point2d(pt2.X, pt1.Y), pt2, new Point2d(pt1.X, pt2.Y) };
            for (int i = 0; i < corners.Length; i++) pline.AddVertexAt(i, corners[i], 0, width, width);
            pline.Closed = true;
        }
    }

    public static class Tools
    {
        public static ObjectId AddToCurrentSpace(this Database db, Entity ent)
            => ((BlockTableRecord)db.CurrentSpaceId.GetObject(OpenMode.ForWrite)).AppendEntity(ent);
    }

    public static class BlockTools
    {
        /// <summary>Inserts a reference to the named block; ObjectId.Null when the drawing has no such block.</summary>
        public static ObjectId InsertBlockReference(this ObjectId spaceId, string layer, string blockName, Point3d position, Scale3d scale, double rotateAngle)
        {
            var table = (BlockTable)spaceId.Database.BlockTableId.GetObject(OpenMode.ForRead);
            if (!table.Has(blockName)) return ObjectId.Null;
            var reference = new BlockReference(position, table[blockName]) { Layer = layer, ScaleFactors = scale, Rotation = rotateAngle };
            return ((BlockTableRecord)spaceId.GetObject(OpenMode.ForWrite)).AppendEntity(reference);
        }

        /// <summary>Copies every block definition of a drawing file into db.</summary>
        public static void ImportBlocksFromDwg(this Database db, string sourceFileName)
        {
            var source = new Database(false, true);
            source.ReadDwgFile(sourceFileName, FileShare.Read, true, null);
            var ids = new ObjectIdCollection();
            foreach (ObjectId id in (BlockTable)source.BlockTableId.GetObject(OpenMode.ForRead))
                if (!((BlockTableRecord)id.GetObject(OpenMode.ForRead)).IsLayout) ids.Add(id);
            source.WblockCloneObjects(ids, db.BlockTableId, new IdMapping(), DuplicateRecordCloning.Replace, false);
        }
    }
}
