using OpenTK;
using REB;
using System.Runtime;
using Microsoft.Win32;
using System.Drawing.Imaging;


namespace REB
{
    /// <summary>
    /// Value type: assigning or passing it copies all nine fields.
    /// </summary>
    public struct GeometrySection
    {
        public double area, CentroidX, CentroidY, InertiaX, InertiaY, InertiaXY, alfa, PrincipalInertiaA, PrincipalInertiaB;
    }
}
