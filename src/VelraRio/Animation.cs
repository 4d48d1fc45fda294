/*
 * Plays a frame-based animation on top of GraphicsObject by moving a float frame cursor through
 * AnimationData.Frames. The cursor advances by a fractional step on each UpdateFrame call, so one
 * frame can stay visible for several ticks. AnimationDirection decides which end is the first
 * frame, which end is the last frame, and the sign of the step. AnimationLoop decides what happens
 * when the next step would leave the frame range. Setting CurrentFrame calls the virtual
 * UpdateGraphics so that subclasses can redraw for the new frame. SetGraphicsContainer resets
 * playback and takes the loop mode and the auto-play flag from the newly loaded AnimationData.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VelraRio
{
    public class Animation : GraphicsObject
    {
        public delegate void AnimationCompletedHandler();
        /// <summary>
        /// Raised only when a non-looping animation (AnimationLoop.None) runs past its last frame,
        /// after playback has stopped.
        /// </summary>
        public event AnimationCompletedHandler AnimationCompleted;

        /// <summary>
        /// Kept as a float so that sub-frame steps add up; frame lookups truncate it with an int
        /// cast.
        /// </summary>
        private float currentFrame;

        private float speed;
        private bool play;

        public AnimationLoop AnimationLoop;

        /// <summary>
        /// firstFrame and lastFrame are set only by the AnimationDirection setter, so they stay in
        /// step with the current direction and frame count.
        /// </summary>
        private int firstFrame;
        private int lastFrame;

        private AnimationDirection animationDirection;

        public virtual AnimationDirection AnimationDirection
        {
            get
            {
                return this.animationDirection;
            }
            // Sets the frame bounds from FrameCount, so it must run after AnimationData has been
            // loaded. With zero frames, Directly gives lastFrame -1.
            set
            {
                switch (value)
                {
                    case AnimationDirection.Directly: 
                        {
                            this.animationDirection = AnimationDirection.Directly;
                            this.firstFrame = 0;
                            this.lastFrame = FrameCount - 1;
                            this.directionValue = 1;
                            break;
                        }
                    case AnimationDirection.Back:
                        {
                            this.animationDirection = AnimationDirection.Back;
                            this.firstFrame = FrameCount - 1;
                            this.lastFrame = 0;
                            this.directionValue = -1;
                            break;
                        }
                }
            }
        }

        public virtual float AnimationAcceleration { get; set; } = 1;

        /// <summary>
        /// Either +1 or -1, and it is multiplied into the step in UpdateFrame.
        /// </summary>
        protected int directionValue = 1;

        protected SpriteEffects spriteEffects;

        protected Animation(string currentGraphicContainer = "202cb962ac59075b964b07152d234b70", float speed = 1) : base(currentGraphicContainer)
        {
            this.speed = speed;
            this.AnimationDirection = AnimationDirection.Directly;
        }

        public override void SetGraphicsContainer(string animationName)
        {
            base.SetGraphicsContainer(animationName);

            this.currentFrame = 0;

            this.AnimationDirection = AnimationDirection.Directly;


            // The loop mode is copied from the data, so a loop mode set earlier is replaced
            // whenever the container changes.
            this.AnimationLoop = this.AnimationData.AnimationLoop;

            if (this.AnimationData.Play)
            {
                this.Play();
            }
            else
            {
                this.Stop();
            }
        }
        public virtual float CurrentFrame
        {
            get
            {
                return this.currentFrame;
            }
            // Out-of-range values are ignored without redrawing. The int cast truncates, so with
            // 10 frames 9.9 is accepted and 10.0 is not.
            set
            {
                if ((int)value >= this.AnimationData.Frames.Count || value < 0)
                    return;

                this.currentFrame = value;
                this.UpdateGraphics();
            }
        }

        /// <summary>
        /// The play flag changes even when the frame is rejected as out of range.
        /// </summary>
        public void GotoAndStop(int frame)
        {
            this.CurrentFrame = frame;
            this.play = false;
        }

        public void GotoAndPlay(int frame)
        {
            this.CurrentFrame = frame;
            this.play = true;
        }

        public virtual bool IsPlaying()
        {
            return this.play;
        }

        public int FrameCount
        {
            get
            {
                return this.AnimationData.Frames.Count;
            }
        }

        public virtual void Play()
        {
            this.play = true;
        }

        public virtual void Stop()
        {
            this.play = false;
        }

        /// <summary>
        /// Goes through the property, so the bounds and the step sign flip while currentFrame stays
        /// where it is.
        /// </summary>
        public virtual void ReverseDirection()
        {
            switch (this.animationDirection)
            {
                case AnimationDirection.Directly:
                    this.AnimationDirection = AnimationDirection.Back;
                    break;
                case AnimationDirection.Back:
                    this.AnimationDirection = AnimationDirection.Directly;
                    break;
            }
        }

        protected void UpdateFrame()
        {
            // The step is recomputed on every call as directionValue × 0.5 ×
            // AnimationAcceleration. For example, Back with acceleration 2 gives -1 frame per
            // tick, and Directly with acceleration 1 gives 0.5, so each frame shows for two ticks.
            this.speed = directionValue * 1f / 1f / 2 * AnimationAcceleration;

            if (!this.play)
                return;

            // The bounds test uses the position after the step. With 10 frames, 9.5 + 0.5 = 10 is
            // outside, so the loop rule applies instead of the step.
            if (IsOutsideStoryboard(this.currentFrame + speed))
            {
                switch (this.AnimationLoop)
                {
                    case AnimationLoop.Circle:
                        {
                            this.currentFrame = firstFrame;
                            break;
                        }
                    case AnimationLoop.Trigger:
                        {
                            // The frame stays where it is, and the next tick steps back the other
                            // way.
                            ReverseDirection();
                            break;
                        }
                    case AnimationLoop.None:
                        {
                            this.currentFrame = lastFrame;
                            play = false;
                            if (this.AnimationCompleted != null)
                            {
                                this.AnimationCompleted();
                            }
                            break;
                        }
                }
            }
            else
            {
                this.currentFrame += speed;
            }
        }

        protected virtual void UpdateGraphics()
        {
            base.Update();
        }

        /// <summary>
        /// An int cast truncates toward zero, so -0.5 becomes 0 and is still inside; only values of
        /// -1 or below count as before the start.
        /// </summary>
        protected bool IsOutsideStoryboard(float frame)
        {
            return ((int)frame >= this.AnimationData.Frames.Count || (int)frame < 0);
        }

    }
}
