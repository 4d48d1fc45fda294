/*
 * A clickable switch drawn as a ToggleAnimation 90 wide with triple animation speed and an
 * isometric click area. It owns a popup that shows a localized switch label with animated alpha,
 * positioned relative to this object. The popup is updated and drawn after the base, so it appears
 * on top.
 */
using VelraRio;
using VelraRio.Controls;
using Microsoft.Xna.Framework.Graphics;

namespace Light.Drawing
{
	public class DrawingToggle : DrawingSprite, IPopingUp
	{
		public override bool IsClickable
		{
			get
			{
				return true;
			}
		}

		public override ClickAreaType ClickAreaType => ClickAreaType.Isometric;

		public Popup Popup { get; set; }

		public void PlaySound()
		{
			VelraRio.Graphics.Sound[VelraRio.Sound.toggle].Play(0.25f, 0f, 0f);
		}

		public DrawingToggle() : base("202cb962ac59075b964b07152d234b70")
		{
			Popup = new Popup();
			Popup.Text = LocalizedResources.SwitchLabel.Localized;
			Popup.AnimateAlpha = true;

			// RelativeTo ties the popup's placement to this sprite, and AddChild attaches it.
			Popup.RelativeTo(this);
			AddChild(Popup);
		}


		protected override MovieClip CreateTargetSprite(string sprite_name)
		{
			return new ToggleAnimation(){Width = 90, AnimationAcceleration = 3f};
		}

		public override void Update()
		{
			base.Update();
			Popup.Update();
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
			Popup.Draw(spriteBatch);
		}

	}
}
