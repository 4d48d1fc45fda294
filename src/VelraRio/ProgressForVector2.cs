/*
 * Keeps two Progress values, one per axis, so a Vector2 can be reset, retargeted and advanced as
 * one value: each method splits the vector into X and Y and makes the same call on both.
 */
using System;
using Microsoft.Xna.Framework;

namespace VelraRio
{
    public class ProgressForVector2
    {
        public Progress X;
        public Progress Y;

        /// <summary>
        /// Each axis can start with its own speed.
        /// </summary>
        public ProgressForVector2(float speed_1 = 0.18f, float speed_2 = 0.18f)
        {
            X = new Progress(speed_1);
            Y = new Progress(speed_2);
        }

        public void Reset(Vector2 value)
        {
            X.Reset(value.X);
            Y.Reset(value.Y);
        }

        public void SetSpeed(float speed)
        {
            X.Speed = speed;
            Y.Speed = speed;
        }

        public void Set(Vector2 newValue)
        {
            X.Set(newValue.X);
            Y.Set(newValue.Y);
        }

        public void Update()
        {
            X.Update();
            Y.Update();
        }
    }
}
