/*
 * A page with no content of its own: it marks itself loaded in its constructor and leaves
 * initialization, updating and drawing to Page, which supplies the back button and the zoom-in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

using VelraRio;
using VelraRio.Controls;

using Light.Logic;
using Light.Shared;
using Light.Controls;

using Xml = System.Xml.Linq;

namespace Light.Pages
{
	public class HelpPage : Page
	{
		public HelpPage ()
		{
			IsLoaded = true;
		}

		public override void OnInitialized ()
		{
			base.OnInitialized ();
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
