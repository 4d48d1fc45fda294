/*
 * Holds one storyboard frame: its index, the items it animates, and a duration in frames that
 * defaults to 1.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace VelraRio
{
    public class Frame
    {
        public int Index;

        /// <summary>
        /// Each item carries a Name that selects a child group in AnimationBase, plus initial and
        /// final keyframes.
        /// </summary>
        public List<Item> Items = new List<Item>();

        public void AddItems(List<Item> items)
        {
            this.Items.AddRange(items);
        }

        public int Duration = 1;
    }
}
