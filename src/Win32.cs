using System;
using System.Runtime.InteropServices;
using System.Windows;

static class Win32
{
    /// <summary>
    /// Field order and types match the native POINT layout: two 32-bit ints, X then Y.
    /// </summary>
    public struct POINT
    {
        /// <summary>
        /// Specifies the x-coordinate of the point.
        /// </summary>
        public int X;
        /// <summary>
        /// Specifies the y-coordinate of the point.
        /// </summary>
        public int Y;
        /// <summary>
        /// Initializes a new instance of the POINT structure using the specified integer values.
        /// </summary>
        /// <param name="x">The horizontal position of the point.</param>
        /// <param name="y">The vertical position of the point.</param>
        public POINT(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }
        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer, and exact halves go to the even value, so
        /// 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public POINT(System.Windows.Point pt)
        {
            this.X = System.Convert.ToInt32(pt.X);
            this.Y = System.Convert.ToInt32(pt.Y);
        }
    }
    /// <summary>
    /// lpPoint is read as client coordinates and overwritten in place with the screen coordinates.
    /// </summary>
    [DllImport("user32.dll")]
    internal static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

    [DllImport("user32.dll")]
    internal static extern bool MoveWindow(IntPtr hWnd,int X,int Y,int nWidth,int nHeight, bool bRepaint);
}
