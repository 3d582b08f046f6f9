using System;
using OpenTK.Graphics.OpenGL;

namespace CommonData
{
    /// <summary>
    /// Reads the capabilities of the current OpenGL context: its version, and whether framebuffer
    /// objects and textures whose sides are not powers of two are available.
    /// </summary>
    public class GLDiagnostics
    {
        /// <summary>The oldest OpenGL version the 3D views are drawn for.</summary>
        private static readonly Version minimumVersion = new Version(2, 0);

        public string Version { get; private set; } = "";
        public bool isGLVersionOK { get; private set; }
        public bool isFBOSupported { get; private set; }
        public bool isNPOTSupported { get; private set; }

        /// <summary>
        /// Needs a current GL context.
        /// </summary>
        public void checkGL()
        {
            Version = GL.GetString(StringName.Version) ?? "";
            string extensions = GL.GetString(StringName.Extensions) ?? "";
            Version number = ParseVersion(Version);

            isGLVersionOK = number >= minimumVersion;
            isFBOSupported = number.Major >= 3 || extensions.Contains("GL_ARB_framebuffer_object") || extensions.Contains("GL_EXT_framebuffer_object");
            isNPOTSupported = number.Major >= 2 || extensions.Contains("GL_ARB_texture_non_power_of_two");
        }

        /// <summary>
        /// The leading "major.minor" of a GL version string such as "4.5 (Compatibility Profile) Mesa 22.3.6".
        /// </summary>
        private static Version ParseVersion(string text)
        {
            string[] parts = text.Split(' ')[0].Split('.');
            int major, minor;
            if (parts.Length < 2 || !int.TryParse(parts[0], out major) || !int.TryParse(parts[1], out minor))
                return new Version(0, 0);
            return new Version(major, minor);
        }
    }
}
