/*
 * Models a rotatable mirror tile with one main reflector that passes all energy on and four border
 * reflectors that absorb all of it. The orientation (0 to 3) sets where the main reflector lies
 * and which two border reflectors are active. A click cycles the orientation when manipulation is
 * allowed, and a change to i or j re-places every reflector. AddInWorld registers all five
 * reflectors with the world and RemoveFromWorld removes them again. Reflector events play or stop
 * sounds on the DrawingMirror sprite.
 */
using VelraRio;
using VelraRio.Controls;
using Light.Drawing;
using Light.Logic.Abstract;
using Light.LightEngine.Logic;
using Light.LightEngine.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Light.Logic
{

    public class Mirror : WorldObject, IMovable
    {

        /// <summary>
        /// The mirror surface: its segment is rebuilt by the WorldObjectType setter.
        /// </summary>
        private Reflector reflector;

        /// <summary>
        /// Highest orientation value; IncrementWorldObjectType wraps to 0 after it.
        /// </summary>
        public int MAX_WORLD_OBJECT_TYPE
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Raw orientation, 0 at construction; IncrementWorldObjectType writes it directly before
        /// re-running the setter.
        /// </summary>
        private int worldObjectType = 0;

        [Serialization.Serializable]
        [Serialization.Deserializable]
        public int WorldObjectType
        {
            get
            {
                return this.worldObjectType;
            }
            set
            {
                worldObjectType = value;
                // Orientations 0 and 2 give a vertical segment from position down one square
                // height; 1 and 3 give a horizontal one across the square's middle. With position
                // (100,100) and a 40-unit square, type 0 spans (100,100)–(100,140) and type 1
                // spans (80,120)–(120,120). Values outside 0..3 take the horizontal branch.
                if (worldObjectType == 0 || worldObjectType == 2)
                {
                    reflector.startCoordinates = UnitConverter.ToCoordinates(position);
                    reflector.endCoordinates = UnitConverter.ToCoordinates(position + new Vector2(0f, SQUARE_HEIGHT));
                }
                else
                {
                    reflector.startCoordinates = UnitConverter.ToCoordinates(position + new Vector2(-SQUARE_WIDTH / 2f, SQUARE_HEIGHT / 2f));
                    reflector.endCoordinates = UnitConverter.ToCoordinates(position + new Vector2(SQUARE_WIDTH / 2f, SQUARE_HEIGHT / 2f));
                }
                UpdateReflectorsActivities();
                // Replace swaps every "0" in the Mirror_0 animation name for the orientation
                // digit, so the sprite matches the new orientation.
                sprite.targetSprite.SetGraphicsContainer(Animations.Mirror_0.Replace("0", worldObjectType.ToString()));
            }
        }

        public EnergyType EnergyType { get; set; }

        /// <summary>
        /// Four border reflectors, indexed in the order UpdateMirrorPosition fills them from the
        /// base side segments.
        /// </summary>
        private List<Reflector> mirror_reflectors = new List<Reflector>();

        public Mirror() : base()
        {
            // The main reflector has zero absorption and opacity, and only it reports stop events,
            // which silence the sprite.
            reflector = new Reflector()
            {
                absorption = 0f,
                opacity = 0f
            };
            reflector.StartReflect += new Reflector.StartStopReflectingHandler(Reflector_StartReflect1);
            reflector.StopReflect += new Reflector.StartStopReflectingHandler(Reflector_StopReflect1);
            reflector.Reflecting += new Reflector.ReflectingHandler(Reflector_Reflecting1);
            // Border reflectors fully absorb and only report StartReflect, which plays the border
            // sound.
            for (int i = 0; i < 4; i++)
            {
                Reflector border_reflector = new Reflector()
                {
                    absorption = 1f,
                    opacity = 0f
                };
                border_reflector.StartReflect += new Reflector.StartStopReflectingHandler(Border_reflector_StartReflect);
                mirror_reflectors.Add(border_reflector);
            }
        }

        /// <summary>
        /// Receives the main reflector's Reflecting events but takes no action on them.
        /// </summary>
        private void Reflector_Reflecting1(Reflector sender, List<CoreSource> sources, List<Energy> lostEnergies)
        {
            return;
        }

        /// <summary>
        /// Each orientation activates two neighbouring border reflectors and turns the other two
        /// off: 0→{0,1}, 1→{1,2}, 2→{2,3}, 3→{3,0}. Any other value leaves the flags unchanged.
        /// </summary>
        protected virtual void UpdateReflectorsActivities()
        {
            switch (worldObjectType)
            {
                case 0:
                    mirror_reflectors[2].IsActive = mirror_reflectors[3].IsActive = false;
                    mirror_reflectors[0].IsActive = mirror_reflectors[1].IsActive = true;
                    break;
                case 1:
                    mirror_reflectors[3].IsActive = mirror_reflectors[0].IsActive = false;
                    mirror_reflectors[1].IsActive = mirror_reflectors[2].IsActive = true;
                    break;
                case 2:
                    mirror_reflectors[0].IsActive = mirror_reflectors[1].IsActive = false;
                    mirror_reflectors[2].IsActive = mirror_reflectors[3].IsActive = true;
                    break;
                case 3:
                    mirror_reflectors[1].IsActive = mirror_reflectors[2].IsActive = false;
                    mirror_reflectors[3].IsActive = mirror_reflectors[0].IsActive = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Cycles 0→1→2→3→0; assigning through the property afterwards rebuilds the reflector and
        /// sprite.
        /// </summary>
        public void IncrementWorldObjectType()
        {
            worldObjectType += 1;
            if (worldObjectType > MAX_WORLD_OBJECT_TYPE)
            {
                worldObjectType = 0;
            }
            WorldObjectType = worldObjectType;
        }

        public override bool IsManipulationAvailable
        {
            get
            {
                return base.IsManipulationAvailable;
            }
            set
            {
                base.IsManipulationAvailable = value;
                // An object that cannot be manipulated is drawn at half opacity.
                sprite.targetSprite.Alpha = value ? 1f : 0.5f;
            }
        }

        public bool HasMovableElement
        {
            get { return false; }
        }

        protected override void Sprite_Click(object sender, InputEventArgs eventArgs)
        {
            base.Sprite_Click(sender, eventArgs);
            ((DrawingMirror)sprite).PlayClickSound();
            // The click sound plays on every click, but the mirror rotates only while manipulation
            // is available.
            if (IsManipulationAvailable)
            {
                IncrementWorldObjectType();
            }
        }

        public override int i
        {
            get
            {
                return base.i;
            }
            // Moving on the grid re-places all reflectors.
            set
            {
                base.i = value;
                UpdateMirrorPosition();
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
                UpdateMirrorPosition();
            }
        }

        private void UpdateMirrorPosition()
        {
            // Self-assignment re-runs the setter so the main reflector is recomputed from the
            // current position.
            WorldObjectType = WorldObjectType;
            int k = 0;
            // Calls the base version explicitly, because this class's override returns no sides.
            // Segments go to border reflectors 0, 1, … in the order they are returned.
            foreach (Segment segment in base.GetActiveSidesInCoordinates())
            {
                mirror_reflectors[k].startCoordinates = segment.start;
                mirror_reflectors[k].endCoordinates = segment.end;
                k++;
            }
        }

        /// <summary>
        /// The reflector geometry is measured from position, so the centre is position itself.
        /// </summary>
        public override Vector2 Center
        {
            get
            {
                return position;
            }
        }

        /// <summary>
        /// Only a non-dynamic Floor may be swapped with a mirror.
        /// </summary>
        public virtual bool CanMove(WorldObject swapObject)
        {
            return swapObject is Floor && !swapObject.IsDynamic;
        }

        /// <summary>
        /// Callers through the virtual method see no sides for a mirror; its borders come from the
        /// separate reflectors instead.
        /// </summary>
        protected override List<Segment> GetActiveSidesInCoordinates()
        {
            return new List<Segment>();
        }

        protected override DrawingSprite CreateSprite()
        {
            return new DrawingMirror();
        }

        protected override void Button_Over(object sender, InputEventArgs eventArgs)
        {
            base.Button_Over(sender, eventArgs);
        }

        protected override void Button_Out(object sender, InputEventArgs eventArgs)
        {
            base.Button_Out(sender, eventArgs);
        }

        private void Border_reflector_StartReflect(Reflector sender)
        {
            ((DrawingMirror)sprite).PlayBorderSound();
        }

        private void Reflector_StartReflect1(Reflector sender)
        {
            ((DrawingMirror)sprite).PlayReflectorSound();
        }

        private void Reflector_StopReflect1(Reflector sender)
        {
            ((DrawingMirror)sprite).StopSound();
        }

        protected override void Sprite_Down(object sender, InputEventArgs eventArgs)
        {
            base.Sprite_Down(sender, eventArgs);
            // Squashes the sprite while pressed; Sprite_Up adds the same 0.05 back, so the two
            // must stay paired.
            sprite.targetSprite.ScaleY -= 0.05f;
        }

        protected override void Sprite_Up(object sender, InputEventArgs eventArgs)
        {
            base.Sprite_Up(sender, eventArgs);
            sprite.targetSprite.ScaleY += 0.05f;
        }

        public override void AddInWorld(World world)
        {
            base.AddInWorld(world);
            // The main reflector and all four border reflectors are registered after the base
            // call.
            this.world.AddReflector(reflector);
            foreach (Reflector border_reflector in mirror_reflectors)
            {
                this.world.AddReflector(border_reflector);
            }
        }

        public override void RemoveFromWorld()
        {
            base.RemoveFromWorld();
            // Removes the same five reflectors that AddInWorld added.
            world.RemoveObject(reflector);
            foreach (Reflector border_reflector in mirror_reflectors)
            {
                world.RemoveObject(border_reflector);
            }
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

    }

}
