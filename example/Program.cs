/*
 * Runs the plug-in from the command line. key=value arguments are split into a number dictionary
 * and a text dictionary and passed to the draw action the plug-in returns. Every object left in
 * CCreateObject.Objects is then printed with its colour, points and extended data.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Example
{
    public static class Program
    {
        // Does the CAD host's part: arguments become s and d, the plug-in draws, the objects are printed.
        public static void Main(string[] args)
        {
            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (var arg in args)
            {
                // The limit of 2 keeps any later '=' inside the value, and kv[1] is read, so each
                // argument needs at least one '='.
                var kv = arg.Split(new[] { '=' }, 2);
                // With the invariant culture, "a=1.5" parses the same on every machine, while
                // "color=Red" fails the parse and goes to s; a repeated key keeps its last value.
                if (double.TryParse(kv[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var n))
                {
                    d[kv[0]] = n;
                }
                else
                {
                    s[kv[0]] = kv[1];
                }
            }
            IDrawMethod plugin = new DrawMethod_UT_Z_TM_D_0.DrawMethod_UT_Z_TM_D_0();
            var (names, draw) = plugin.DrawMethod();
            draw(s, d, new List<ulong>());
            foreach (var o in CCreateObject.Objects)
            {
                // Each object line carries the plug-in's names joined by commas and the store id
                // the host gave the object.
                Console.WriteLine($"{string.Join(",", names)} #{o.Key} colour {o.Value.Color}");
                foreach (var p in o.Value.Points)
                {
                    Console.WriteLine($"{p.X} {p.Y} {p.Z}");
                }
                foreach (var x in o.Value.XData)
                {
                    Console.WriteLine($"{x.Key}={x.Value}");
                }
            }
        }
    }
}
