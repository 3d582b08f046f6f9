using TORNEVAN.Project;
using TORNEVAN.Data;
using System;
using System.Diagnostics.CodeAnalysis;
using Helper;

namespace TORNEVAN.Calculate
{
    public partial class Calculate : ICloneable
    {
        /// <summary>
        /// Status of tension load at POA
        /// </summary>
        private enum LoadsPOA
        {
            /// <summary>
            /// NotApplicable is the first member, so it is also the default value of this enum.
            /// </summary>
            NotApplicable,
            InsideConcreteEdge,
            WithinLimitDistance, 
            OverLimitDistance
        }

        #region Anchor group structures

        /// <summary>
        /// Anchor result structure
        /// </summary>
        internal struct deform
        {
            internal double[] u;    // deformation results
        }

        /// <summary>
        /// Section properties of the concrete area. ia and ib are the moments about the axes at
        /// angle alfa, derived from ix, iy and ixy.
        /// </summary>
        internal struct geometry_section//lastnosti geometrije betona
        {
            internal double area;       // ploscina
            internal double scx;        // x koordinata tezisca prereza
            internal double scy;        // y koordinata tezisca prereza
            internal double ix;         // moment tromosti na x os
            internal double iy;         // moment tromosti na y os
            internal double ixy;        // Deviacijski moment tromosti
            internal double alfa;       // koordinata glavnih os
            internal double ia;         // moment tromosti na globno os
            internal double ib;         // moment tromosti na sibko os
        }

        #endregion
    }
}
