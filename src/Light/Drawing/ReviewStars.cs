/*
 * Shows a row of five star clips, each starting on a random frame and playing. RestartAnimation
 * puts every star one slot left of the row and sets it sliding to its own slot. Update advances
 * each slide and copies its value to that star's X.
 */
using VelraRio;
using VelraRio.Tools;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Light.Drawing
{
    public class ReviewStars : GraphicsObject
    {
        private List<ReviewStar> stars = new List<ReviewStar>();

        public ReviewStars()
            : base("202cb962ac59075b964b07152d234b70")
        {
            for (int i = 0; i < 5; i++)
            {
                var anim = new MovieClip(Animations.Star);
                anim.CurrentFrame = Rand.Get(0, anim.FrameCount);
                anim.AnimationLoop = AnimationLoop.Trigger;
                anim.Play();
                AddChild(anim);

                var posx = new Progress(0.1f);

                // Overwritten on each pass, so the last star sets the size: with a star 30 wide,
                // Width = 4 * 50 + 15 = 215.
                AnimationData.Width = i * (anim.Width + 20) + anim.Width / 2;
                AnimationData.Height = anim.Height;

                stars.Add(new ReviewStar()
                {
                    Star = anim,
                    PositionX = posx
                });
            }
        }

        public void RestartAnimation()
        {
            for (int i = 0; i < stars.Count; ++i)
            {
                // Value and target are both reset, so the slide starts again from -(width + 20)
                // instead of carrying on from the current position.
                stars[i].PositionX.value = stars[i].PositionX.newValue = -(stars[i].Star.Width + 20);

                // Slot i lies at i * (width + 20); with width 30, star 0 goes to 0 and star 4 goes
                // to 200.
                stars[i].PositionX.Set(i * (stars[i].Star.Width + 20));
            }
        }

        public override void Update()
        {
            base.Update();

            foreach(var star in stars)
            {
                star.PositionX.Update();
                star.Star.Position.X = star.PositionX.value;
                star.Star.Update();
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            foreach (var star in stars)
            {
                star.Star.Draw(spriteBatch);
            }
        }
    }
}
