/*
 * Lays out a row or column of child objects centred on the grid line's own position. Every change
 * to Items recomputes the size along the chosen orientation and repositions the items. Update and
 * Draw then pass through all items after the base. Layout runs only on a collection change, so
 * Orientation and the paddings must be set before items are added.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using VelraRio;
namespace Light.Controls
{
	public enum Orientation
	{
		Horizontal,
		Vertical
	}

	public class  CenteredGridLine : GraphicsObject
	{
		public ObservableCollection<GraphicsObject> Items {
			get;
			private set;
		}

		public Orientation Orientation;

		public float HorizontalPadding;
		public float VerticalPadding;

		public CenteredGridLine () : base ("202cb962ac59075b964b07152d234b70")
		{
			this.Items = new ObservableCollection<GraphicsObject> ();
			this.Items.CollectionChanged += this.Items_CollectionChanged;
		}

		public override float Width { get; set; }

		public override float Height { get; set; }

		/// <summary>
		/// Rebuilds the layout from scratch over all items, not just the changed one. Only the size
		/// along the orientation is reset, so the cross size can only grow: it becomes the maximum
		/// of the items and its previous value.
		/// </summary>
		void Items_CollectionChanged (object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (this.Orientation) {
			case Orientation.Horizontal:
				this.Width = 0;
				break;
			case Orientation.Vertical:
				this.Height = 0;
				break;
			default:
				break;
			}

			foreach (GraphicsObject new_item in this.Items) {
				// AddChild runs for every item on each change, including items added by an earlier
				// change.
				this.AddChild (new_item);	
		

				switch (this.Orientation) {
				case Orientation.Horizontal:

					// Each item takes its width plus padding on both sides. Widths 40 and 60 with
					// HorizontalPadding 5 give a Width of 120.
					this.Width = this.Width + new_item.Width + (this.HorizontalPadding * 2);
					this.Height = new_item.Height > this.Height ? new_item.Height : this.Height;

					break;
				case Orientation.Vertical:
					
					this.Height = this.Height + new_item.Height + (this.VerticalPadding * 2);
					this.Width = new_item.Width > this.Width ? new_item.Width : this.Width;

					break;
				default:
					break;
				}

				
			}


			// Starts at the near edge of the centred span plus one padding. With Width 120 and
			// padding 5, x starts at -55, so the first item goes at -55 and the second at -5,
			// ending at 55.
			var  	 x = -(this.Width / 2) + this.HorizontalPadding;
			var  	 y = -(this.Height / 2) + this.VerticalPadding;
			foreach (GraphicsObject item in this.Items) {
				switch (this.Orientation) {
				case Orientation.Horizontal:

					item.Position.X = x;
					x += item.Width + (this.HorizontalPadding * 2);
		
					break;
				case Orientation.Vertical:
					// Only the coordinate along the orientation is assigned; the cross coordinate
					// keeps whatever the item already had.
					item.Position.Y = y;
					y += item.Height + (this.VerticalPadding * 2);
					break;
				default:
					break;
				}
				
			}
		}

		public override void Update ()
		{
			base.Update ();

			foreach (GraphicsObject item in this.Items) {
				item.Update ();
			}
		}

		public override void Draw (Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);

			foreach (GraphicsObject item in this.Items) {
				item.Draw (spriteBatch);
			}
		}
	}
}
