/*
 * Drives child graphics objects from the per-frame item data of an animation. Children are grouped
 * under keys of the form "instance_N", and each frame item whose Name matches a key moves every
 * object in that group. On each Update the current frame is drawn first, and only then does the
 * cursor advance through the inherited UpdateFrame. For each item, position, rotation, scale and
 * alpha are interpolated linearly between the item's initial and final keyframes, offset by the
 * parent's real position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelraRio
{
    public class AnimationBase : Animation
    {
        /// <summary>
        /// Maps an item name to every object that item moves, so one item can animate several
        /// objects.
        /// </summary>
        private Dictionary<string, List<GraphicsObject>> objects = new Dictionary<string, List<GraphicsObject>>();

        public AnimationBase(string currentGraphicContainer, float speed = 1) : base(currentGraphicContainer, speed)
        {

        }

        /// <summary>
        /// The key comes from the current number of keys, so it must not already be used by the
        /// indexed overload: Dictionary.Add throws on a duplicate key.
        /// </summary>
        public void AddChild(GraphicsObject graphicObject)
        {
            this.objects.Add("instance_" + this.objects.Count, new List<GraphicsObject>() { graphicObject });
        }

        /// <summary>
        /// Creates the group the first time an index is used, and later calls add to that same
        /// group.
        /// </summary>
        public void AddChild(int index, GraphicsObject graphicObject)
        {
            if (!this.objects.ContainsKey("instance_" + index))
            {
                this.objects.Add("instance_" + index, new List<GraphicsObject>());
            }

            this.objects["instance_" + index].Add(graphicObject);

        }

        private GraphicsObject CreateContainer(GraphicsObject child)
        {
            GraphicsObject parent = new GraphicsObject("202cb962ac59075b964b07152d234b70");
            parent.AddChild(child);
            return parent;
        }

        public override void Update()
        {
            base.Update();

            if (this.AnimationData.Frames.Count == 0 || this.IsPlaying() == false)
                return;

            // The graphics are applied for the frame the cursor is on before it advances, so the
            // first tick after Play shows the starting frame.
            this.UpdateGraphics();

            this.UpdateFrame();

        }

        protected override void UpdateGraphics()
        {
            foreach (var item in this.AnimationData.Frames[(int)this.CurrentFrame].Items)
            {
                // The keyframes are stored in the inherited initial and final fields before the
                // children are set from them.
                this.initial = item.Initial;
                this.final = item.Final;

                float pos = 1;
                if (item.Final.Index - item.Initial.Index != 0)
                {
                    // Progress between the two keyframes. For example, with Initial.Index 4,
                    // Final.Index 8 and CurrentFrame 5.5, pos is 0.375, so an X that moves from 10
                    // to 50 lands at 25 plus the parent's X. When the indices are equal, pos stays
                    // 1 and the final values are used.
                    pos = (this.CurrentFrame - item.Initial.Index) / (item.Final.Index - item.Initial.Index);
                }
                // Capped so that a cursor past Final.Index holds the final values instead of
                // extrapolating.
                if (pos > 1)
                    pos = 1;

                if (this.objects.ContainsKey(item.Name))
                {
                    foreach (var child in this.objects[item.Name])
                    {
                        // Origin is copied from the initial keyframe and is not interpolated.
                        var Properity = new Properity()
                        {
                            Position = new Vector2(
                                    this.ParentRealPosition.X + this.initial.Position.X + (this.final.Position.X - this.initial.Position.X) * pos,
                                    this.ParentRealPosition.Y + this.initial.Position.Y + (this.final.Position.Y - this.initial.Position.Y) * pos),

                            Rotation = this.initial.Rotation + (this.final.Rotation - this.initial.Rotation) * pos,
                            Scale = this.initial.Scale + (this.final.Scale - this.initial.Scale) * pos,
                            Alpha = this.initial.Alpha + (this.final.Alpha - this.initial.Alpha) * pos,
                            Origin = this.initial.Origin
                        };

                        child.SetAnimatedProperity(Properity);
                    }
                }
            }

        }

        public void Draw(SpriteBatch spriteBatch)
        {

   
        }

    }
}
