/*
 * Provides static storage shared by the whole game: the graphics device, and name-keyed
 * dictionaries of shaders, atlases, regions, fonts, sounds, songs and animation data. Loaders fill
 * the dictionaries and other code looks assets up by name.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace VelraRio
{
    public static class Graphics
    {
        public static GraphicsDevice GraphicsDevice;
        public static GraphicsDeviceManager GraphicsDeviceManager;
        private static Texture2D emptyTexture;
        /// <summary>
        /// Created on first access, so GraphicsDevice must be assigned before this property is
        /// read. The texture is a single white pixel, so drawing it with a SpriteBatch tint fills
        /// the area with that tint color.
        /// </summary>
        public static Texture2D EmptyTexture
        {
            get
            {
                if (emptyTexture == null)
                {
                    emptyTexture = new Texture2D(GraphicsDevice, 1, 1);
                    emptyTexture.SetData(new Color[] { Color.White });
                }

                return emptyTexture;
            }
        }

        internal static float OptimalFontScale = 0.8f;
        public static string DefaultFont = "";

        public static Dictionary<string, Effect> Shaders = new Dictionary<string, Effect>();
        public static Dictionary<string, Texture2D> Atlases = new Dictionary<string, Texture2D>();
        public static Dictionary<string, Region> Regions = new Dictionary<string, Region>();
        public static Dictionary<string, SpriteFont> Fonts = new Dictionary<string, SpriteFont>();
        public static Dictionary<string, SoundEffect> Sound = new Dictionary<string, SoundEffect>();
        public static Dictionary<string, Song> Songs = new Dictionary<string, Song>();
        /// <summary>
        /// Animation data is looked up here by name when an animation loads its graphics container.
        /// </summary>
        public static Dictionary<string, AnimationData> Animations = new Dictionary<string, AnimationData>();
    }
}
