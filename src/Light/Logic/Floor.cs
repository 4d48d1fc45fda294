/*
 * Grid cell that can carry one movable object on top. It keeps that object's Index equal to its
 * own whenever the object is assigned or the floor's i or j changes. It defers manipulation
 * availability and CanMove to the object, and updates and draws it right after itself. Without an
 * object the floor is not manipulable by default and cannot move.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Light.Drawing;
using Light.Logic.Abstract;

namespace Light.Logic
{
    public class Floor : WorldObject, IMovable
    {
        WorldObject movableElement = null;


        public override Vector2 ReflectorsPadding
        {
            get
            {
                return new Vector2(-28, -22);
            }
        }

        public WorldObject MovableElement
        {
            get
            {
                return movableElement;
            }
            set
            {
                // Assigning snaps the new element to this floor's index at once.
                movableElement = value;
                UpdateMovableElementIndex();
            }
        }

        public override int i
        {
            get
            {
                return base.i;
            }
            set
            {
                base.i = value;
                UpdateMovableElementIndex();
            }
        }
        public override int j
        {
            get
            {
                return base.j;
            }
            set
            {
                base.j = value;
                UpdateMovableElementIndex();
            }
        }

        void UpdateMovableElementIndex()
        {
            // A null element is skipped, so clearing MovableElement is allowed.
            if (this.HasMovableElement)
            {
                movableElement.Index = this.Index;
            }
        }
        public bool HasMovableElement
        {
            get
            {
                return MovableElement != null;
            }
        }


        public override bool IsManipulationAvailable
        {
            get
            {
                // With an element present its availability wins; the setter below stores the
                // floor's own value, which only shows while the floor is empty.
                if (!HasMovableElement)
                    return base.IsManipulationAvailable;

                else return MovableElement.IsManipulationAvailable;
            }
            set
            {
                base.IsManipulationAvailable = value;
            }
        }

        public virtual bool CanMove(WorldObject swapObject)
        {
            if (!HasMovableElement) return false;
            // The element must implement IMovable, or the cast throws InvalidCastException.
            return ((IMovable)this.MovableElement).CanMove(swapObject);
        }
        protected override bool DefaultIsManipulationAvailibleValue
        {
            get
            {
                return false;
            }
        }

        public Floor()
            : base()
        {

            

        }

        protected override DrawingSprite CreateSprite()
        {
            return new DrawingFloor();

        }

        public override void Update()
        {
            base.Update();

            if (HasMovableElement)
                this.MovableElement.Update();
        }
        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            // Drawn after the floor, so it comes later in the sprite batch.
            if (HasMovableElement)
                this.MovableElement.Draw(spriteBatch);
        }

    }

}
