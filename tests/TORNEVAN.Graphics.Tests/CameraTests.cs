/*
 * Checks Camera.MoveCamera's codes and their limits. Codes 4, 1 and 2 turn the angles, 5 and 6
 * zoom by 0.95 and 1.05, and 7 resets. The eye position is recovered from each view matrix, so its
 * distance can be compared with the radius.
 */
using System;
using OpenTK;
using TORNEVAN.Graphics3D;
using Xunit;

namespace TORNEVAN.Graphics.Tests
{
    public class CameraTests
    {
        /// <summary>The eye position the view matrix was built from.</summary>
        static Vector3 Eye(Matrix4 view)
        {
            // The inverse of the view matrix holds the eye position as the translation in its
            // fourth row.
            return Matrix4.Invert(view).Row3.Xyz;
        }

        [Fact]
        public void MoveCameraOrbitsZoomsAndResets()
        {
            Camera camera = new Camera();
            // A reset fits the camera to the last drawn scene, whichever test drew it.
            double fitted = camera.GetRadius();
            // A known radius makes the zoom results predictable, e.g. 8 × 0.95 = 7.6, then 7.6 ×
            // 1.05 = 7.98.
            double radius = 8;
            camera.SetRadius(radius);

            Matrix4 turned = camera.MoveCamera(4);
            Assert.Equal(0.77, camera.GetTheta(), 6);
            camera.MoveCamera(1);
            Assert.Equal(0.85, camera.GetPhi(), 6);
            // The matrix returned by the first turn places the eye exactly one radius, 8, from the
            // origin.
            Assert.Equal(radius, Eye(turned).Length, 3);

            camera.MoveCamera(5);
            Assert.Equal(radius * 0.95, camera.GetRadius(), 6);
            camera.MoveCamera(6);
            Assert.Equal(radius * 0.95 * 1.05, camera.GetRadius(), 6);
            Assert.Equal(camera.GetRadius(), Eye(camera.cameraMatrix).Length, 3);

            camera.MoveCamera(7);
            // Reset puts both angles back to 0.75 and the radius back to the fitted value read
            // before any move.
            Assert.Equal(0.75, camera.GetTheta());
            Assert.Equal(0.75, camera.GetPhi());
            Assert.Equal(fitted, camera.GetRadius());
        }

        [Fact]
        public void MoveCameraStaysWithinItsLimits()
        {
            Camera camera = new Camera();
            camera.SetRadius(8);
            // Thirty turns in one direction stop phi at π/2, and thirty in the other stop it at 0.
            for (int i = 0; i < 30; i++) camera.MoveCamera(1);
            Assert.Equal(Math.PI / 2, camera.GetPhi(), 9);
            for (int i = 0; i < 30; i++) camera.MoveCamera(2);
            Assert.Equal(0, camera.GetPhi(), 9);
            // 8 × 0.95^200 is far below 1.5, and 8 × 1.05^200 (about 138,000) far above 500, so
            // both runs end at the clamp values.
            for (int i = 0; i < 200; i++) camera.MoveCamera(5);
            Assert.Equal(1.5, camera.GetRadius());
            for (int i = 0; i < 200; i++) camera.MoveCamera(6);
            Assert.Equal(500, camera.GetRadius());
        }
    }
}
