// Stand-in for Google Play Games' GameHelper (Xamarin component): signs the player in. The signed
// in player's id is the PLAY_GAMES_PLAYER_ID setting; with none set, sign-in fails.
using System;
using Android.App;
using Android.Content;
using Android.Views;

namespace GooglePlay.Services.Helpers
{
	public class GameHelper
	{
		public GameHelper(Activity activity) { }

		public GravityFlags GravityForPopups { get; set; }

		public event EventHandler OnSignedIn;
		public event EventHandler OnSignInFailed;

		/// <summary>The signed-in player's id, or null while nobody is signed in.</summary>
		public string PlayerId { get; private set; }

		public void Initialize()
		{
			string id = Environment.GetEnvironmentVariable("PLAY_GAMES_PLAYER_ID");
			if (string.IsNullOrEmpty(id))
			{
				Console.WriteLine("[play games] sign-in failed: no player on this device");
				OnSignInFailed?.Invoke(this, EventArgs.Empty);
				return;
			}
			PlayerId = id;
			Console.WriteLine("[play games] signed in as " + id);
			OnSignedIn?.Invoke(this, EventArgs.Empty);
		}

		public void Start() { }

		public void Stop() { }

		public void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
	}
}
