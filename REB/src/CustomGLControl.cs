/*
 * Windows Forms OpenGL control that asks its base class for an OpenGL 3.0 forward-compatible
 * context.
 */
using OpenTK.Graphics;
using OpenTK.Platform;
using System;

namespace REB
{
    /// <summary>
    /// Class necessary to force the GLControl to use a forward compatible OpenGl 3.0 context
    /// </summary>
    class CustomGLControl : OpenTK.GLControl
    {
        /// <summary>
        /// Requests 32-bit colour, 24-bit depth, 8-bit stencil and 8 samples.
        /// </summary>
        public CustomGLControl() : base(new GraphicsMode(new OpenTK.Graphics.ColorFormat(32), 24, 8, 8), 3, 0, OpenTK.Graphics.GraphicsContextFlags.ForwardCompatible)
        {
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomGLControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CustomGLControl";
            this.Load += new System.EventHandler(this.CustomGLControl_Load);
            this.ResumeLayout(false);

        }

        private void CustomGLControl_Load(object sender, EventArgs e)
        {

        }
    }
}
