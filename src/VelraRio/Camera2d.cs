/*
 * Keeps a 2D camera whose position moves toward a target through a ProgressForVector2, and turns
 * it into a SpriteBatch transform matrix. The Position setter passes a target to
 * camera_position.Set, the getter reads the current value, and Update advances it once per frame.
 * SetPositionImmidiatly writes both the value and the target to skip the movement. Zoom is clamped
 * and caches its inverse together with the origin divided by zoom; screen-to-world conversion
 * elsewhere reads these cached values.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace VelraRio
{
    public class Camera2d
    {
        public String Name = "";
        protected float _zoom;
        protected float _zoom_inversed;

        //matrix Transform used in SpriteBatch
        public Matrix Transform;

        // Camera view
        protected float _rotation;
        private Vector2 origin2;
        private Vector2 origin2WithInversedZoom;

        /// <summary>
        /// Shared camera for components created while no screen is current.
        /// </summary>
        private static Camera2d defaultCamera = new Camera2d();

        public static Camera2d DefaultCamera
        {
            get
            {
                return defaultCamera;
            }
        }


        /// <summary>
        /// A new Camera2d starts at the origin, because the constructor writes Vector2.Zero through
        /// the Position setter.
        /// </summary>
        private ProgressForVector2 camera_position = new ProgressForVector2(0.4f, 0.4f);

        // Init
        public Camera2d()
        {
            Zoom = 1; // camera zoom
            _rotation = 0.0f; // rotation of the camera
            Position = Vector2.Zero; // center of the camera
        }

        public float Zoom
        {
            get { return _zoom; } // return value
            set { 
                // Any value below 0.1, including zero and negatives, becomes 0.1, so the inverse
                // below never divides by zero.
                _zoom = value; // update the zoom
                if (_zoom < 0.1f)
                    _zoom = 0.1f; // Finer value
                _zoom_inversed = 1 / _zoom;
                // Cached so that input conversion does not divide on every event. It must be
                // recomputed whenever Origin2 changes.
                origin2WithInversedZoom = this.Origin2 * _zoom_inversed;
            } 
        }

        public float ZoomInversed
        {
            get
            {
                return _zoom_inversed;
            }
        }

        public Vector3 Origin3
        {
            get
            {
                return new Vector3(this.Origin2, 0);
            }
        }

        public Vector2 Origin2
        {
            get
            {
                return origin2;
            }
            set
            {
                origin2 = value;
                // Assigning Zoom to itself reruns its setter, which refreshes the cached origin
                // divided by zoom.
                this.Zoom = this.Zoom;
            }
        }

        public Vector2 Origin2WithInversedZoom
        {
            get
            {
                return origin2WithInversedZoom;
            }
        }

        public void Move(Vector2 amount)
        {
            this.Position += amount;
        }

        public Vector2 Position
        {
            get
            {
                return new Vector2(this.camera_position.X.value, this.camera_position.Y.value);
            }
            set { 
                camera_position.Set(value); 
            }
        }

        /// <summary>
        /// Setting value and newValue together leaves no distance for Update to cover, so the
        /// camera jumps at once.
        /// </summary>
        public void SetPositionImmidiatly(Vector2 position)
        {
            this.camera_position.X.value =this.camera_position.X.newValue= position.X;
            this.camera_position.Y.value = this.camera_position.Y.newValue = position.Y;
        }

        public Matrix GetTransformation(GraphicsDevice graphicsDevice)
        {
            // Moves the camera position to zero, scales by zoom, then moves to Origin. For
            // example, with Position (100,50), zoom 2 and origin (400,240), world point (110,50)
            // becomes (10,0), then (20,0), then screen (420,240).
            Transform =
                Matrix.CreateTranslation(new Vector3(-this.Position.X, -this.Position.Y, 0)) *
                                         Matrix.CreateRotationZ(0) * 
                                         Matrix.CreateScale(new Vector3(this.Zoom, this.Zoom, 1)) * 
                                         Matrix.CreateTranslation(this.Origin3);

            return Transform;
        }

        public void Update()
        {
            this.camera_position.Update();
        }

    }
}
