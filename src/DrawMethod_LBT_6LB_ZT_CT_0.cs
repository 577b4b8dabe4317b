/*
 * Builds one solid of six blocks in a row and places it in the drawing. DrawMethod returns a
 * single name together with a callback. The callback reads sizes and an angle from the numeric
 * dictionary, derives two slant offsets from the angle, and traces one closed comb-shaped outline
 * at two depths. It lofts the two outlines into a solid and deletes them, then turns the solid
 * about Z, moves it to (x, y, z), tags it with every input pair as extended data and colours it
 * from s["color"]. The loft needs both outlines to exist, and every later step acts on the solid
 * id the loft returns.
 */
using Mrx.Plugin;
using System;
using System.Collections.Generic;

namespace DrawMethod_LBT_6LB_ZT_CT_0
{
    /// <summary>
    /// Implements MainFormWithIterface.IDrawMethod and has no fields, so each call of the returned
    /// callback works only from its own arguments.
    /// </summary>
    public class DrawMethod_LBT_6LB_ZT_CT_0 : MainFormWithIterface.IDrawMethod
    {
        /// <summary>
        /// Pairs a one-entry name array, "LBT_6LB_ZT_CT_0", with the drawing action; the action
        /// takes the string parameters s, the numeric parameters d and a list of ids.
        /// </summary>
        public (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {
            return (new string[1] { "LBT_6LB_ZT_CT_0" }, (Dictionary<string, string> s, Dictionary<string, double> d, List<ulong> tempIds) =>
            {
                // Every key read here must be in d, or the indexer throws KeyNotFoundException
                // before anything is drawn. As the point lists use them, CTH values set depths,
                // CTL values set sizes along local Y and CTW values set sizes along local X.
                double CTH1 = d["CTH1"];
                double CTH2 = d["CTH2"];
                double CTL1 = d["CTL1"];
                double CTL2 = d["CTL2"];
                double CTL3 = d["CTL3"];
                double CTW1 = d["CTW1"];
                double CTW2 = d["CTW2"];
                double CTW3 = d["CTW3"];
                // d["a"] is read in degrees and turned into radians for Math.Sin and for cel; the
                // dictionary entry itself stays in degrees, and that is what goes into the
                // extended data.
                double a = d["a"] * Math.PI / 180;
                //根据赋予的距离和角度计算相应的前后偏移值
                double sbulu1 = CTW1 / Math.Sin(a);
                // Dividing by sin(a) stretches a width measured square to the slant into its width
                // along X. At a = 90 degrees sbulu1 equals CTW1 and xbulu1 equals CTW3; at 30
                // degrees sin is 0.5, so both double. Near 0 or 180 degrees sin(a) nears zero and
                // the offsets grow without bound.
                double xbulu1 = CTW3 / Math.Sin(a);
                // x, y and z are used only at the end, as the target of the move.
                double x = d["x"];
                double y = d["y"];
                double z = d["z"];
                // The rotation passed to ObjectTransform_Z is the 北偏角 value plus a minus π/2. At a
                // = 90 degrees the slant term is zero and cel equals d["北偏角"] as given.
                double cel = d["北偏角"] + a - Math.PI / 2;
                // Closed outline in the plane z = -CTH1, with P = CTW2 + xbulu1 as the block
                // pitch. Block k (0 to 5) spans X from k*P - sbulu1 to k*P + CTW2 - sbulu1, and Y
                // runs from -CTL1 to 2*CTL2 + CTL3 - CTL1. The bottom edge is traced left to right
                // and the top edge right to left. Each gap is a notch xbulu1 wide and CTL2 deep,
                // cut from both the bottom and the top, which leaves a band CTL3 high joining the
                // blocks. Example: CTW2 = 100 and xbulu1 = 50 give P = 150 and an overall width of
                // 6*100 + 5*50 = 850.
                Point[] point1 = new Point[]
                {
                    //实现了 楼梯挡块 =（1门支撑件+1立柱板） * 6
                    //左边第一个 楼梯挡块

                    new Point(   -sbulu1  ,      -CTL1     ,          -CTH1),
                    new Point(    CTW2    -    sbulu1     ,     -CTL1       ,    -CTH1  ),
                    new Point(    CTW2    -    sbulu1     ,    CTL2   -CTL1    ,      -CTH1  ),
                    new Point(    CTW2    +   xbulu1      -    sbulu1    ,      CTL2  -CTL1     ,     -CTH1  ),
                    new Point(   CTW2    +   xbulu1      -    sbulu1      ,     -CTL1      ,      -CTH1  ),

                    //第二个  楼梯挡块

                    new Point(   CTW2+ (CTW2 +xbulu1    )        -    sbulu1       ,    -CTL1       ,     -CTH1  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )         -    sbulu1       ,    CTL2   -CTL1    ,   -CTH1  ),
                    new Point(   (CTW2 +xbulu1   )* 2      -    sbulu1               ,      CTL2     -CTL1   ,   -CTH1  ),
                    new Point(   (CTW2 +xbulu1   )* 2      -    sbulu1               ,      -CTL1    ,      -CTH1  ),

                    //楼梯第三个 楼梯挡块

                    new Point(  CTW2+ (CTW2 +xbulu1    )* 2   -    sbulu1    ,      -CTL1        ,      -CTH1  ),
                    new Point(  CTW2+ (CTW2 +xbulu1    )* 2   -    sbulu1    ,      CTL2-CTL1       ,      -CTH1  ),
                    new Point(  (CTW2 +xbulu1)* 3                 -    sbulu1               ,       CTL2  -CTL1     ,      -CTH1  ),
                    new Point(  (CTW2 +xbulu1)* 3                 -    sbulu1               ,       -CTL1     ,      -CTH1  ),

                    //楼梯第四个 楼梯挡块

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 3  -    sbulu1    ,     -CTL1      ,        -CTH1  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 3  -    sbulu1    ,   CTL2-CTL1        ,      -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 4                 -    sbulu1               ,   CTL2-CTL1        ,      -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 4                 -    sbulu1               ,    -CTL1      ,       -CTH1  ),

                    //楼梯第五个 楼梯挡块

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 4  -    sbulu1    ,   -CTL1     ,          -CTH1  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 4  -    sbulu1    ,  CTL2-CTL1      ,        -CTH1       ),
                    new Point(   (CTW2 +xbulu1)* 5                 -    sbulu1               ,  CTL2-CTL1      ,         -CTH1   ),
                    new Point(   (CTW2 +xbulu1)* 5                 -    sbulu1               ,    -CTL1         ,      -CTH1  ),

                    //楼梯第六个 楼梯挡块

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 5  -    sbulu1    ,    -CTL1           ,     -CTH1  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 5  -    sbulu1    ,   CTL2+CTL3+CTL2-CTL1     ,       -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 5                 -    sbulu1               ,  CTL2+CTL3+CTL2-CTL1      ,       -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 5                 -    sbulu1               ,   CTL2+CTL3-CTL1      ,        -CTH1  ),

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 4  -    sbulu1    ,  CTL2+CTL3-CTL1      ,         -CTH1  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 4  -    sbulu1    ,     CTL2+CTL3+CTL2-CTL1    ,      -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 4                 -    sbulu1               ,        CTL2+CTL3+CTL2-CTL1  ,     -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 4                 -    sbulu1               ,      CTL2+CTL3-CTL1    ,        -CTH1  ),

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 3  -    sbulu1    ,         CTL2+CTL3-CTL1   ,       -CTH1  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 3  -    sbulu1    ,      CTL2+CTL3+CTL2-CTL1    ,      -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 3                 -    sbulu1               ,    CTL2+CTL3+CTL2-CTL1      ,    -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 3                 -    sbulu1               ,       CTL2+CTL3-CTL1   ,        -CTH1  ),

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 2  -    sbulu1    ,        CTL2+CTL3-CTL1    ,       -CTH1  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 2  -    sbulu1    ,     CTL2+CTL3+CTL2-CTL1      ,     -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 2                 -    sbulu1               ,   CTL2+CTL3+CTL2-CTL1       ,    -CTH1  ),
                    new Point(   (CTW2 +xbulu1)* 2                 -    sbulu1               ,     CTL2+CTL3-CTL1     ,       -CTH1  ),

                    new Point(   CTW2+ (CTW2 +xbulu1    )    -    sbulu1    ,    CTL2+CTL3-CTL1      ,        -CTH1 ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )    -    sbulu1    , CTL2+CTL3+CTL2-CTL1          ,   -CTH1  ),
                    new Point(   (CTW2 +xbulu1)                   -    sbulu1               , CTL2+CTL3+CTL2-CTL1          ,    -CTH1  ),
                    new Point(   (CTW2 +xbulu1)                   -    sbulu1               ,   CTL2+CTL3-CTL1         ,     -CTH1  ),

                    new Point(   CTW2    -    sbulu1     ,    CTL2+CTL3-CTL1      ,          -CTH1  ),
                    new Point(   CTW2    -    sbulu1     ,CTL2+CTL3+CTL2-CTL1     ,        -CTH1  ),
                    new Point(        - sbulu1                ,CTL2+CTL3+CTL2-CTL1 ,      -CTH1)
                };
                // Repeats the same outline point for point at depth -(CTH1 + CTH2), so the solid
                // is CTH2 thick. Both lists keep the same count and order of points, so each
                // corner sits directly below its match.
                Point[] point2 = new Point[]
                {
                    new Point(   -sbulu1  ,      -CTL1     ,          -(CTH1+CTH2)),
                    new Point(    CTW2    -    sbulu1     ,     -CTL1       ,    -(CTH1+CTH2)  ),
                    new Point(    CTW2    -    sbulu1     ,    CTL2   -CTL1    ,      -(CTH1+CTH2)  ),
                    new Point(    CTW2    +   xbulu1      -    sbulu1    ,      CTL2  -CTL1     ,     -(CTH1+CTH2)  ),
                    new Point(   CTW2    +   xbulu1      -    sbulu1      ,     -CTL1      ,      -(CTH1+CTH2)  ),

                    //第二个  楼梯挡块

                    new Point(   CTW2+ (CTW2 +xbulu1   )     -    sbulu1       ,    -CTL1       ,     -(CTH1+CTH2)  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )      -    sbulu1       ,    CTL2   -CTL1    ,   -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1   )* 2      -    sbulu1               ,      CTL2     -CTL1   ,   -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1   )* 2      -    sbulu1               ,      -CTL1    ,      -(CTH1+CTH2)  ),

                    //楼梯第三个 楼梯挡块

                    new Point(  CTW2+ (CTW2 +xbulu1    )* 2   -    sbulu1    ,      -CTL1        ,      -(CTH1+CTH2)  ),
                    new Point(  CTW2+ (CTW2 +xbulu1    )* 2   -    sbulu1    ,      CTL2-CTL1       ,      -(CTH1+CTH2)  ),
                    new Point(  (CTW2 +xbulu1)* 3                 -    sbulu1               ,       CTL2  -CTL1     ,      -(CTH1+CTH2)  ),
                    new Point(  (CTW2 +xbulu1)* 3                 -    sbulu1               ,       -CTL1     ,      -(CTH1+CTH2)  ),

                    //楼梯第四个 楼梯挡块

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 3  -    sbulu1    ,     -CTL1      ,        -(CTH1+CTH2)  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 3  -    sbulu1    ,   CTL2-CTL1        ,      -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 4                 -    sbulu1               ,   CTL2-CTL1        ,      -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 4                 -    sbulu1               ,    -CTL1      ,       -(CTH1+CTH2)  ),

                    //楼梯第五个 楼梯挡块

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 4  -    sbulu1    ,   -CTL1     ,          -(CTH1+CTH2)  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 4  -    sbulu1    ,  CTL2-CTL1      ,        -(CTH1+CTH2) ),
                    new Point(   (CTW2 +xbulu1)* 5                 -    sbulu1               ,  CTL2-CTL1      ,         -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 5                 -    sbulu1               ,    -CTL1         ,      -(CTH1+CTH2)  ),

                    //楼梯第六个 楼梯挡块

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 5  -    sbulu1    ,    -CTL1           ,     -(CTH1+CTH2)  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 5  -    sbulu1    ,   CTL2+CTL3+CTL2-CTL1     ,       -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 5                 -    sbulu1               ,  CTL2+CTL3+CTL2-CTL1      ,       -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 5                 -    sbulu1               ,   CTL2+CTL3-CTL1      ,        -(CTH1+CTH2)  ),

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 4  -    sbulu1    ,  CTL2+CTL3-CTL1      ,         -(CTH1+CTH2)  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 4  -    sbulu1    ,     CTL2+CTL3+CTL2-CTL1    ,      -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 4                 -    sbulu1               ,        CTL2+CTL3+CTL2-CTL1  ,     -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 4                 -    sbulu1               ,      CTL2+CTL3-CTL1    ,        -(CTH1+CTH2)  ),

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 3  -    sbulu1    ,         CTL2+CTL3-CTL1   ,       -(CTH1+CTH2)  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 3  -    sbulu1    ,      CTL2+CTL3+CTL2-CTL1    ,      -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 3                 -    sbulu1               ,    CTL2+CTL3+CTL2-CTL1      ,    -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 3                 -    sbulu1               ,       CTL2+CTL3-CTL1   ,        -(CTH1+CTH2)  ),

                    new Point(   CTW2+ (CTW2 +xbulu1    )* 2  -    sbulu1    ,        CTL2+CTL3-CTL1    ,       -(CTH1+CTH2)  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )* 2  -    sbulu1    ,     CTL2+CTL3+CTL2-CTL1      ,     -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 2                 -    sbulu1               ,   CTL2+CTL3+CTL2-CTL1       ,    -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)* 2                 -    sbulu1               ,     CTL2+CTL3-CTL1     ,       -(CTH1+CTH2) ),

                    new Point(   CTW2+ (CTW2 +xbulu1    )    -    sbulu1    ,    CTL2+CTL3-CTL1      ,        -(CTH1+CTH2)  ),
                    new Point(   CTW2+ (CTW2 +xbulu1    )    -    sbulu1    , CTL2+CTL3+CTL2-CTL1          ,   -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)                   -    sbulu1               , CTL2+CTL3+CTL2-CTL1          ,    -(CTH1+CTH2)  ),
                    new Point(   (CTW2 +xbulu1)                   -    sbulu1               ,   CTL2+CTL3-CTL1         ,     -(CTH1+CTH2)  ),

                    new Point(   CTW2    -    sbulu1     ,    CTL2+CTL3-CTL1      ,          -(CTH1+CTH2)  ),
                    new Point(   CTW2    -    sbulu1     ,CTL2+CTL3+CTL2-CTL1     ,        -(CTH1+CTH2)  ),
                    new Point(        - sbulu1                ,CTL2+CTL3+CTL2-CTL1 ,      -(CTH1+CTH2) )
                };

                // Passes the first element by reference along with the array length, so the callee
                // reads the whole array from that start. The last point does not repeat the first,
                // so the left edge exists only if the polyline is closed, and true is passed for
                // both outlines.
                ulong objId1 = CCreateObject.CreatePline(ref point1[0], point1.Length, true);
                ulong objId2 = CCreateObject.CreatePline(ref point2[0], point2.Length, true);
                // LoftSolid takes ids the same way, as a reference to the first plus a count, so
                // the two ids are gathered into one array with the upper outline first.
                ulong[] objId = new ulong[2] { objId1, objId2 };
                ulong objId0 = CCreateObject.LoftSolid(ref objId[0], objId.Length);

                // Once the solid exists the two outlines are deleted, so the solid is what this
                // call leaves behind.
                CCreateObject.ObjectDelete(objId1);
                CCreateObject.ObjectDelete(objId2);
                // The turn is applied before the move, while the solid still sits where the point
                // lists put it around the local origin.
                CCreateObject.ObjectTransform_Z(objId0, cel);

                CCreateObject.ObjectMove(objId0, new Point(0, 0, 0), new Point(x, y, z));

                // 一系列将相应参数添加到扩展数据的操作
                foreach (var item in s)
                {
                    // Each string parameter is stored on the solid as extended data under its own
                    // key, including the colour entry read below.
                    Tools.AddXData(objId0, item.Key, item.Value);
                }
                foreach (var item in d)
                {
                    // Numbers are stored as text through ToString, which formats with the current
                    // culture; this includes d["a"] in degrees, not the radian value used above.
                    Tools.AddXData(objId0, item.Key, item.Value.ToString());
                }

                // WebColorConverter parses s["color"] as an HTML colour, such as a name or a
                // #RRGGBB value. If the string cannot be converted, the call throws before the
                // colour is set.
                var rgb = (System.Drawing.Color)new System.Web.UI.WebControls.WebColorConverter().ConvertFromString(s["color"]);
                // Only the red, green and blue parts are passed on, so the alpha part is dropped.
                Tools.SetObjectColor(objId0, rgb.R, rgb.G, rgb.B);
            });
        }
    }
}
