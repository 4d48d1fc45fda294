/*
 * A transformer that splits incoming energy between itself and three child transformers.
 * ActiveDirections is a flag string in which a '1' at position k makes direction k active.
 * Position 0 is the separator itself, and positions 1–3 are the children. Changing i or j moves
 * every child to the same grid index, and adding the separator to a world adds the children as
 * well.
 */
using System;
using System.Collections.Generic;
using Light.Drawing;
using Light.Logic.Abstract;
using Light.LightEngine.Shell;
using Light.Serialization;
using SerializableAttribute = Light.Serialization.SerializableAttribute;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Light.Logic
{
	public class Separator : Transformer
	{
		List<Transformer> transformers = new List<Transformer>();

		string activeDirections;

		List<int> active = new List<int>();

		public Separator():base(){
			for (int i = 0; i < 3; i++) {
				transformers.Add (new Transformer{ WorldObjectType = i+1 });
			}
			// Only the separator's own direction starts active.
			ActiveDirections = "1000";
		}

		public override int i {
			get {
				return base.i;
			}
			set {
				base.i = value;
				UpdateChildElementsIndexes ();
			}
		}

		public override int j {
			get {
				return base.j;
			}
			set {
				base.j = value;
				UpdateChildElementsIndexes ();
			}
		}

		void UpdateChildElementsIndexes (){
			foreach (var element in transformers) {
				element.Index = this.Index;
			}
		}

		[Serializable][Deserializable]
		public string ActiveDirections {
			get { return activeDirections; }
			set { 
				activeDirections = value;
				active.Clear ();
				// Any character other than '1' leaves that direction inactive.
				for (int i = 0; i < activeDirections.Length; i++) {
					if (activeDirections [i] == '1') {
						active.Add (i);
					}
				}
				((DrawingSeparator)sprite).ArrowActiveDirections = active;
			}
		}

		public override Energy Accumulation {
			get {
				return base.Accumulation;
			}
			// A rise is shared equally among the active directions; e.g. going from 2 to 8 with
			// "1010" gives 3 each, so its own value becomes 5 and the second child gains 3. A drop
			// sets only its own value.
			set {
				UpdateGlowing (value);
				if (base.Accumulation < value) {
					Energy newAccumulation = (value - base.Accumulation) / active.Count;
					foreach (var index in active) {
						if (index == 0)
							base.Accumulation += newAccumulation;
						else
							transformers [index - 1].Accumulation += newAccumulation;
					}
				} else {
					base.Accumulation = value;
				}
			}
		}

		public override void AddInWorld (World world)
		{
			base.AddInWorld (world);
			foreach (var element in transformers) {
				element.AddInWorld (world);
			}
		}

		public List<Transformer> Transformers {
			get {
				return transformers;
			}
		}

		protected override DrawingSprite CreateSprite (){
			return new DrawingSeparator ();
		}

		public override void Update ()
		{
			base.Update ();
			UpdateGlowing (Accumulation);
			foreach (var element in transformers) {
				element.Update ();
			}
		}

		/// <summary>
		/// The sprite glows while the energy is positive.
		/// </summary>
		void UpdateGlowing(Energy value){
			((DrawingSeparator)sprite).IsGlowing = value > 0;
		}

		public override void Draw (SpriteBatch spriteBatch)
		{
			base.Draw (spriteBatch);
		}
	}
}
