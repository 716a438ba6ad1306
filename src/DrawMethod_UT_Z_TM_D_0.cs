/*
 * Builds a parametric solid named "UT_Z_TM_D_0" by lofting between two closed rectangular
 * polylines whose sizes and heights come from the numeric dictionary. The two profiles sit in
 * parallel planes at x = -(TMW1+TMW2) and x = -TMW1, and each is shifted along y and z according
 * to the angles P and a. After the loft, the profiles are deleted and the solid is rotated by the
 * 北偏角 value, then moved to (x, y, z). Every string and numeric parameter is attached as extended
 * data, and the solid is coloured.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;

namespace DrawMethod_UT_Z_TM_D_0
{
    public class DrawMethod_UT_Z_TM_D_0 : IDrawMethod
    {
        /// <summary>
        /// Returns the handled name together with the drawing action. Every dictionary key read
        /// below must be present, or the indexer throws KeyNotFoundException.
        /// </summary>
        public (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {
            return (
                new[] { "UT_Z_TM_D_0" },
                (s, d, tempIds) =>
               {
                   double TMH1 = d["TMH1"];
                   double TML1 = d["TML1"];
                   double TML2 = d["TML2"];
                   double TMW1 = d["TMW1"];
                   double TMW2 = d["TMW2"];
                   double w = d["W"];

                   double start_y = 5;
                   double slope_angle = d["P"] * Math.PI / 180;
                   double beta = d["a"] * Math.PI / 180;

                   // Math.Cos(|π/2 − β|) equals sin β, so a = 90 gives a divisor of 1 and TML1_2 =
                   // 5 + (W − TMW1)·tan P. When a is 0 or 180 the divisor is 0.
                   double TML1_2 = start_y + (w / Math.Cos(Math.Abs(Math.PI / 2 - beta)) - TMW1 / Math.Cos(Math.Abs(Math.PI / 2 - beta))) * Math.Tan(slope_angle);
                   double tmw_all = TMW1 + TMW2;
                   // Because tmw_all − TMW1 equals TMW2, the outer profile sits lower by (TMW2 /
                   // sin β)·tan P.
                   double TML2_2 = TML1_2 - (tmw_all / Math.Cos(Math.Abs(Math.PI / 2 - beta)) - TMW1 / Math.Cos(Math.Abs(Math.PI / 2 - beta))) * Math.Tan(slope_angle);

                   double TML1_D = TML1 / Math.Cos(Math.Abs(Math.PI / 2 - beta));
                   double TML2_D = TML2 / Math.Cos(Math.Abs(Math.PI / 2 - beta));
                   // These are the y shifts from the skew angle. At a = 90, tan 0 = 0, so neither
                   // profile is shifted.
                   double TMW1_D = TMW1 * Math.Tan(Math.Abs(Math.PI / 2 - beta));
                   double TMW2_D = tmw_all * Math.Tan(Math.Abs(Math.PI / 2 - beta));

                   double x = d["x"];
                   double y = d["y"];
                   double z = d["z"];
                   double degree = d["北偏角"];

                   var pt_outer = new Point[]
                   {
                        new Point(- tmw_all,  TMW2_D - TML2_D, TML2_2 - start_y),
                        new Point(- tmw_all,  TMW2_D + TML1_D, TML2_2 - start_y),
                        new Point(- tmw_all,  TMW2_D + TML1_D, TML2_2 - start_y -   TMH1),
                        new Point(- tmw_all,  TMW2_D - TML2_D, TML2_2 - start_y - TMH1),

                   };

                   var pt_inner = new Point[]
                   {
                       new Point(- TMW1,  TMW1_D - TML2_D, TML1_2 - start_y),
                       new Point(- TMW1,  TMW1_D + TML1_D, TML1_2 - start_y),
                       new Point(- TMW1,  TMW1_D + TML1_D, TML1_2 - start_y - TMH1),
                       new Point(- TMW1,  TMW1_D - TML2_D, TML1_2 - start_y - TMH1),
                   };



                   // The first array element is passed by ref, together with the count, so the
                   // call receives the whole point array.
                   var t1 = CCreateObject.CreatePline(ref pt_outer[0], pt_outer.Length, is_close: true);
                   var t2 = CCreateObject.CreatePline(ref pt_inner[0], pt_inner.Length, is_close: true);

                   var t_back = new ulong[] { t1, t2 };

                   var t = CCreateObject.LoftSolid(ref t_back[0], t_back.Length);

                   // The profile polylines are only needed for the loft, so only the solid
                   // remains.
                   CCreateObject.ObjectDelete(t1);
                   CCreateObject.ObjectDelete(t2);
                   // Rotation is applied before the move, while the solid is still placed relative
                   // to the origin.
                   CCreateObject.ObjectTransform_Z(t, degree);

                   CCreateObject.ObjectMove(t, new Point(), new Point(x, y, z));

                   foreach (var item in s)
                   {
                       Tools.AddXData(t, item.Key, item.Value);
                   }

                   foreach (var item in d)
                   {
                       // Numeric values are stored as their default ToString text.
                       Tools.AddXData(t, item.Key, item.Value.ToString());
                   }

                   // s must contain "color", in a form WebColorConverter accepts, such as a colour
                   // name or #RRGGBB.
                   var c = (System.Drawing.Color)new System.Web.UI.WebControls.WebColorConverter().ConvertFromString(s["color"]);
                   Tools.SetObjectColor(t, c.R, c.G, c.B);
               });
        }
    }
}
