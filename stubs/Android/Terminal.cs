// Stand-in for a person's hands on the device's native screens: lines typed on the terminal act
// on the activity in front, on the app's main thread.
//   type ID TEXT   types TEXT into the EditText with that id (e.g. type contactsTextView me@mail)
//   press ID       presses the Button with that id
//   back           the device's back key
//   up             Home/up in the action bar
using System;
using System.IO;
using System.Threading;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	public static class Terminal
	{
		public static void Start(TextReader input)
		{
			new Thread(() =>
			{
				string line;
				while ((line = input.ReadLine()) != null)
				{
					string command = line.Trim();
					Activity.MainLooper.Post(_ => Act(command), null);
				}
			}) { IsBackground = true }.Start();
		}

		public static void Act(string line)
		{
			var words = line.Split(' ', 3);
			var front = Activity.Front;
			if (front == null || words[0] == "")
				return;
			switch (words[0])
			{
				case "type":
					front.FindViewById<TextView>(LayoutInflater.IdOf(words[1])).Text = words.Length > 2 ? words[2] : "";
					break;
				case "press":
					front.FindViewById<View>(LayoutInflater.IdOf(words[1])).PerformClick();
					break;
				case "back":
					Activity.Back(front);
					break;
				case "up":
					Activity.Up(front);
					break;
				default:
					Console.WriteLine("[device] type ID TEXT, press ID, back or up");
					break;
			}
		}
	}
}
