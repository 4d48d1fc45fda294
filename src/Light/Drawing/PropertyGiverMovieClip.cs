/*
 * A movie clip that copies six of its own properties (alpha, current frame, registration,
 * horizontal and vertical scale, rotation) onto every clip in Childs at the moment each one is
 * set. Adding a clip to Childs or removing it attaches or detaches it as a display child through
 * the CollectionChanged handler. Update and Draw run the base clip first and then each clip in
 * Childs in collection order, so later layers paint over earlier ones.
 */
using VelraRio;
using Light.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Light.Drawing
{
    public class PropertyGiverMovieClip : MovieClip
    {
        /// <summary>
        /// Each override writes the base value first, then the same value to every clip currently
        /// in Childs; clips added later keep their own values, because the add handler only
        /// attaches them.
        /// </summary>
        public override float Alpha
        {
            get
            {
                return base.Alpha;
            }
            set
            {
                base.Alpha = value;

                foreach (var mc in Childs)
                {
                    mc.Alpha = value;
                }
            }
        }

        public override float CurrentFrame
        {
            get
            {
                return base.CurrentFrame;
            }
            set
            {
                // Frame numbers are passed on unchanged, so layered clips stay aligned only when
                // their frames match the base clip's.
                base.CurrentFrame = value;

                foreach (var mc in Childs)
                {
                    mc.CurrentFrame = value;
                }
            }
        }

        public override Registration Registration
        {
            get
            {
                return base.Registration;
            }
            set
            {
                base.Registration = value;

                foreach (var mc in Childs)
                {
                    mc.Registration = value;
                }
            }
        }

        public override float ScaleX
        {
            get
            {
                return base.ScaleX;
            }
            set
            {
                base.ScaleX = value;

                foreach (var mc in Childs)
                {
                    mc.ScaleX = value;
                }
            }
        }

        public override float ScaleY
        {
            get
            {
                return base.ScaleY;
            }
            set
            {
                base.ScaleY = value;
                
                foreach (var mc in Childs)
                {
                    mc.ScaleY = value;
                }
            }
        }

        public override float Rotation
        {
            get
            {
                return base.Rotation;
            }
            set
            {
                base.Rotation = value;

                foreach (var mc in Childs)
                {
                    mc.Rotation = value;
                }
            }
        }

        /// <summary>
        /// Changes go through Childs_CollectionChanged, so adding a clip here is enough to attach
        /// it; the private setter keeps the subscribed instance from being replaced.
        /// </summary>
        public ObservableCollection<MovieClip> Childs { get; private set; } =
            new ObservableCollection<MovieClip>();

        /// <summary>
        /// The subclasses here pass an Animations name; the literal default is used otherwise.
        /// </summary>
        public PropertyGiverMovieClip(
            string currentGraphicContainer = "202cb962ac59075b964b07152d234b70") 
            : base(currentGraphicContainer, 1F)
        { 
            Childs.CollectionChanged += Childs_CollectionChanged;
        }

        /// <summary>
        /// A Replace action lists clips in both the new and the old items, so the new clip is
        /// attached and the old one detached in the same call.
        /// </summary>
        private void Childs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (MovieClip mc in e.NewItemsNotNull())
            {
                AddChild(mc);
            }

            foreach (MovieClip mc in e.OldItemsNotNull())
            {
                RemoveChild(mc);
            }
        }

        public override void Update()
        {
            base.Update();

            // Children advance after the base, within the same update as the base clip.
            foreach (MovieClip mc in Childs)
            {
                mc.Update();
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            foreach (MovieClip mc in Childs)
            {
                mc.Draw(spriteBatch);
            }
        }
    }
}
