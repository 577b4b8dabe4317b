// Does the host program's part: loads the plug-in, calls the action registered under the name
// given first with the key=value parameters that follow, and prints the drawing it leaves.
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Example
{
    static class Program
    {
        static void Main(string[] args)
        {
            // The plug-in is loaded by file name from the program's own directory, not the working
            // directory.
            var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DrawMethod_LBT_6LB_ZT_CT_0.dll"));
            var actions = new Dictionary<string, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>>();
            foreach (var type in assembly.GetTypes().Where(t => typeof(MainFormWithIterface.IDrawMethod).IsAssignableFrom(t)))
            {
                var (names, action) = ((MainFormWithIterface.IDrawMethod)Activator.CreateInstance(type)).DrawMethod();
                foreach (var name in names)
                {
                    // All names share one table, so a later type registering a name already taken
                    // replaces the earlier action.
                    actions[name] = action;
                }
            }

            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            // args[0] names the action; every later argument is split at its first '=', so "a=b=c"
            // gives key "a" and value "b=c"; one without '=' makes Substring throw.
            foreach (var arg in args.Skip(1))
            {
                int eq = arg.IndexOf('=');
                string key = arg.Substring(0, eq), value = arg.Substring(eq + 1);
                // Values parsing as invariant-culture numbers go to the numeric table, all others
                // to the string table: "a=30" gives d["a"] = 30, while "color=#FF8000" stays a
                // string.
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    d[key] = number;
                }
                else
                {
                    s[key] = value;
                }
            }
            // An unknown action name throws KeyNotFoundException here, before anything is printed.
            actions[args[0]](s, d, new List<ulong>());

            // UTF-8 without a byte-order mark prints non-ASCII keys, such as those copied into
            // XData, as written.
            Console.OutputEncoding = new UTF8Encoding(false);
            foreach (var item in Drawing.Objects)
            {
                var obj = item.Value;
                Console.WriteLine(item.Key + " " + obj.Kind + (obj.Color == null ? "" : " colour " + string.Join(", ", obj.Color)));
                foreach (var v in obj.Vertices)
                {
                    // Each coordinate prints with at most three decimals and a '.' point: 980.3194
                    // gives 980.319, 290 gives 290.
                    Console.WriteLine(string.Join(" ", new[] { v.X, v.Y, v.Z }.Select(c => c.ToString("0.###", CultureInfo.InvariantCulture))));
                }
                foreach (var x in obj.XData)
                {
                    Console.WriteLine(x.Key + "=" + x.Value);
                }
            }
        }
    }
}
