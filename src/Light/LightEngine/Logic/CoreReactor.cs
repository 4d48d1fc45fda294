/*
 * Models a reactor as an axis-aligned rectangle of four corners kept in step with its coordinates.
 * Moving the coordinates translates the rectangle at a fixed size, while width and height move
 * only the right or bottom edge. SetVerticle drags one corner, which resizes the rectangle, and
 * then re-derives the coordinates from the top-left corner.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

namespace Light.LightEngine.Logic
{
    public class CoreReactor : CoreWorldObject
    {
        public bool isReacting;

        /// <summary>
        /// Always four corners: 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left. All start
        /// at the origin, so width and height start at zero.
        /// </summary>
        private List<Vector2> _verticles = new List<Vector2>() { Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero };

        public override float coordinateX {
            get
            {
                return base.coordinateX;
            }
            set
            {
                base.coordinateX = value;
                UpdateVerticles();
            }
        }

        public override float coordinateY
        {
            get
            {
                return base.coordinateY;
            }
            set
            {
                base.coordinateY = value;
                UpdateVerticles();
            }
        }

        /// <summary>
        /// Reads width and height from the old corners before overwriting them, so the size
        /// survives the move; e.g. corners (0,0)-(4,3) with X set to 10 become
        /// (10,0),(14,0),(14,3),(10,3).
        /// </summary>
        void UpdateVerticles()
        {
            float width = this.width;
            float height = this.height;

            _verticles[0] = new Vector2(coordinateX, coordinateY); //первая - левая верхняя
            _verticles[1] = new Vector2(coordinateX + width, coordinateY);
            _verticles[2] = new Vector2(coordinateX + width, coordinateY + height);
            _verticles[3] = new Vector2(coordinateX, coordinateY + height);
        }

        public float width {
            get
            {
                return _verticles[1].X - _verticles[0].X;
            }
            set
            {
                _verticles[1] = new Vector2(_verticles[0].X + value, _verticles[1].Y);
                _verticles[2] = new Vector2(_verticles[0].X + value, _verticles[2].Y);
            }
        }

        public float height {
            get
            {
                return _verticles[3].Y - _verticles[0].Y;
            }
            set
            {
                _verticles[2] = new Vector2(_verticles[2].X, _verticles[0].Y + value);
                _verticles[3] = new Vector2(_verticles[3].X, _verticles[0].Y + value);
            }
        }

        public Vector2 Size
        {
            get
            {
                return new Vector2(width, height);
            }
        }

        public override List<Vector2> verticles
        {
            get
            {
                // Snaps corner 0 to the current coordinates before returning the live corner list
                // itself.
                SetVerticle(this.coordinates, 0);
                return _verticles;
            }
        }

        /// <summary>
        /// Moves one corner and drags its two neighbours along one axis each, so the shape stays a
        /// rectangle; e.g. corners (0,0),(4,0),(4,3),(0,3) with corner 0 set to (1,1) end as
        /// (1,1),(4,1),(4,3),(1,3). An index outside 0..3 moves no corner.
        /// </summary>
        public override void SetVerticle(Vector2 value, int index)
        {
            switch (index)
            {
                case 0: //первая - левая верхняя
                    _verticles[0] = value;
                    _verticles[1] = new Vector2(_verticles[1].X, _verticles[0].Y);
                    _verticles[3] = new Vector2(_verticles[0].X, _verticles[3].Y);
                    break;
                case 1:
                    _verticles[1] = value;
                    _verticles[0] = new Vector2(_verticles[0].X, _verticles[1].Y);
                    _verticles[2] = new Vector2(_verticles[1].X, _verticles[2].Y);
                    break;
                case 2:
                    _verticles[2] = value;
                    _verticles[1] = new Vector2(_verticles[1].X, _verticles[2].Y);
                    _verticles[3] = new Vector2(_verticles[2].X, _verticles[3].Y);
                    break;
                case 3:
                    _verticles[3] = value;
                    _verticles[0] = new Vector2(_verticles[0].X, _verticles[3].Y);
                    _verticles[2] = new Vector2(_verticles[3].X, _verticles[2].Y);
                    break;
            }

            // Runs UpdateVerticles twice, first with the new X and old Y, then with both; each run
            // reads its size from the adjusted corners, so the rectangle set above survives.
            coordinates = _verticles[0];
        }
    }
}
