// A stand-in for the CAD host's assemblies, which are not on these machines: a CAD system is not
// rebuilt here. It keeps what a plug-in draws in memory, in CCreateObject.Objects, so that a run can be read.
using System;
using System.Collections.Generic;

namespace Mrx.Plugin
{
    public interface IDrawMethod
    {
        (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod();
    }
}

namespace MainFormWithIterface
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class CadObject
    {
        public List<Point> Points = new List<Point>();
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public (byte R, byte G, byte B) Color;
    }

    public static class CCreateObject
    {
        public static readonly Dictionary<ulong, CadObject> Objects = new Dictionary<ulong, CadObject>();
        private static ulong lastId;

        private static ulong Add(CadObject o)
        {
            Objects[++lastId] = o;
            return lastId;
        }

        public static unsafe ulong CreatePline(ref Point first, int count, bool is_close)
        {
            var o = new CadObject();
            fixed (Point* p = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    o.Points.Add(p[i]);
                }
            }
            return Add(o);
        }

        public static unsafe ulong LoftSolid(ref ulong first, int count)
        {
            var o = new CadObject();
            fixed (ulong* p = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    o.Points.AddRange(Objects[p[i]].Points);
                }
            }
            return Add(o);
        }

        public static void ObjectDelete(ulong id)
        {
            Objects.Remove(id);
        }

        public static void ObjectTransform_Z(ulong id, double degree)
        {
            double r = degree * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            Map(id, p => new Point(p.X * c - p.Y * s, p.X * s + p.Y * c, p.Z));
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Map(id, p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z));
        }

        private static void Map(ulong id, Func<Point, Point> f)
        {
            var points = Objects[id].Points;
            for (int i = 0; i < points.Count; i++)
            {
                points[i] = f(points[i]);
            }
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            CCreateObject.Objects[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            CCreateObject.Objects[id].Color = (r, g, b);
        }
    }
}
