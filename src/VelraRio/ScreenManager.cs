/*
 * Keeps one GameScreen per type. Each is created by reflection on its first navigation and then
 * reused, keeping its state between visits. Navigate calls things in a fixed order:
 * OnNavigatedFrom on the old screen, swap CurrentScreen, OnInitialized only for a screen created
 * just now, OnNavigatedTo, the OnNavigated event, then one Update.
 */
using System;
using System.Collections.Generic;

namespace VelraRio
{
	/// <summary>
	/// Navigate between game screens.
	/// </summary>
	public static class ScreenManager
	{
		/// <summary>
		/// Event to subscribe after navigation is complete.
		/// </summary>
		public static event ScreenManagerActionHandler OnNavigated = (navigateTo, navigateFrom) => { };

		/// <summary>
		/// Current game screen.
		/// </summary>
		public static GameScreen CurrentScreen { get; private set; }

		/// <summary>
		/// Entries are never removed, so each screen lives for the rest of the program.
		/// </summary>
		static Dictionary<Type, GameScreen> screens = new Dictionary<Type, GameScreen>();

		/// <summary>
		/// Handler for OnNavigated event.
		/// </summary>
		public delegate void ScreenManagerActionHandler(Type navigateTo, Type navigateFrom);

		private static object PageInstance(Type type)
		{
			// Needs a public parameterless constructor. The cast throws if the type is not a
			// GameScreen.
			return (GameScreen)Activator.CreateInstance(type);
		}


		/// <summary>
		/// Navigate to specific game screen.
		/// </summary>
		/// <param name="navigateTo">Game screen type to navigate</param>
		public static GameScreen Navigate(Type navigateTo)
		{
			bool isInstanceNotFound = false;
			Type navigateFrom;

			if (!screens.ContainsKey(navigateTo))
			{
				GameScreen screen = (GameScreen)PageInstance(navigateTo);
				// Keyed by the instance's runtime type, which equals navigateTo. That is why the
				// lookup below finds it.
				screens.Add(screen.GetType(), screen);
				isInstanceNotFound = true;
			}

			// get the navigate from
			navigateFrom = null;

			// On the first navigation there is no current screen, so navigateFrom stays null for
			// OnNavigatedTo and OnNavigated.
			if (CurrentScreen != null)
			{
				navigateFrom = CurrentScreen.GetType();
				CurrentScreen.OnNavigatedFrom(navigateTo);
			}

			CurrentScreen = screens[navigateTo];
			if (isInstanceNotFound)
				CurrentScreen.OnInitialized();
			CurrentScreen.OnNavigatedTo(navigateFrom);

			// fire navigation event
			OnNavigated(navigateTo, navigateFrom);
			// The single Update lets the new screen lay out its content before the next game loop
			// tick.
			CurrentScreen.Update();

			return CurrentScreen;
		}


		public static GameScreen Get(Type type)
		{
			// Only screens already navigated to are present. Any other type makes the indexer
			// throw KeyNotFoundException.
			return screens[type];
		}
		public static GameScreen Get(GameScreen screen)
		{
			return Get(screen.GetType());
		}

		public static Dictionary<Type, GameScreen> GetScreens()
		{
			return screens;
		}
	}
}
