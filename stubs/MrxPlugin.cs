// Stand-in for the CAD host's plug-in API: the CAD system is not available here. It keeps the
// drawing in memory, objects by id, so that the plug-in's work can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X;
        public double Y;
        public double Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class DrawingObject
    {
        public string Kind;
        public List<Point> Vertices;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public int[] Color;
    }

    public static class Drawing
    {
        public static readonly Dictionary<ulong, DrawingObject> Objects = new Dictionary<ulong, DrawingObject>();
        static ulong lastId;

        internal static ulong Add(DrawingObject obj)
        {
            Objects[++lastId] = obj;
            return lastId;
        }
    }

    public static class CCreateObject
    {
        public static unsafe ulong CreatePline(ref Point first, int count, bool closed)
        {
            var vertices = new List<Point>();
            fixed (Point* p = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    vertices.Add(p[i]);
                }
            }
            return Drawing.Add(new DrawingObject { Kind = "polyline", Vertices = vertices });
        }

        public static unsafe ulong LoftSolid(ref ulong firstId, int count)
        {
            var vertices = new List<Point>();
            fixed (ulong* ids = &firstId)
            {
                for (int i = 0; i < count; i++)
                {
                    vertices.AddRange(Drawing.Objects[ids[i]].Vertices);
                }
            }
            return Drawing.Add(new DrawingObject { Kind = "solid", Vertices = vertices });
        }

        public static void ObjectDelete(ulong id)
        {
            Drawing.Objects.Remove(id);
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            Map(id, v => new Point(v.X * cos - v.Y * sin, v.X * sin + v.Y * cos, v.Z));
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Map(id, v => new Point(v.X + to.X - from.X, v.Y + to.Y - from.Y, v.Z + to.Z - from.Z));
        }

        static void Map(ulong id, Func<Point, Point> f)
        {
            var obj = Drawing.Objects[id];
            obj.Vertices = obj.Vertices.Select(f).ToList();
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            Drawing.Objects[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, int r, int g, int b)
        {
            Drawing.Objects[id].Color = new[] { r, g, b };
        }
    }
}
