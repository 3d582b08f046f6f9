/*
 * Declares GeometrySection, a value struct of nine double fields, with no behavior.
 */
using OpenTK;
using REB;
using System.Runtime;
using Microsoft.Win32;
using System.Drawing.Imaging;


namespace REB
{
    public struct GeometrySection
    {
        public double area, scx, scy, ix, iy, ixy, alfa, ia, ib;
    }
}
