// Stand-in for AutoCAD's .NET API (Geometry, Colors, Runtime): only the members that RenmeRo and the
// DotNetARX replacement call. AutoCAD itself cannot run here.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
        public override string ToString() => FormattableString.Invariant($"({X},{Y})");
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public override string ToString() => FormattableString.Invariant($"({X},{Y})");
    }

    public class Point3dCollection : List<Point3d> { }

    public struct Scale3d
    {
        public Scale3d(double factor) { X = Y = Z = factor; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByAci = 195 }

    public class Color
    {
        public short ColorIndex { get; private set; }
        public static Color FromColorIndex(ColorMethod method, short colorIndex) => new Color { ColorIndex = colorIndex };
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>Marks a method as a command; the host runs it when its name is typed.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }
}
