// Stand-in for the Android device's launcher: starts the app's launcher activity (the one marked
// MainLauncher) as the device would. The activity's game view passes it OnStart, OnStop and the
// back key (Escape in the game window). Lines on the terminal act on native screens (Terminal).
using System;
using System.Linq;
using System.Reflection;
using Android.App;

static class Program
{
	static void Main()
	{
		var launcher = typeof(Light.GameActivity).Assembly.GetTypes()
			.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
		Terminal.Start(Console.In);
		Activity.Launch((Activity)Activator.CreateInstance(launcher));
	}
}
