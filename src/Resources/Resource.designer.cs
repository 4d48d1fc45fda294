// Ids of the app's Android resources (Resources/layout, values and drawable), numbered as
// Xamarin.Android's build numbers them in this file.
namespace Light
{
	public partial class Resource
	{
		public partial class Drawable
		{
			public const int icon = 2130837504;
		}

		public partial class Id
		{
			public const int contactsTextView = 2131165184;
			public const int ticketContentTextView = 2131165185;
			public const int sendButton = 2131165186;
			public const int vkButton = 2131165187;
		}

		public partial class Layout
		{
			public const int FeedbackLayout = 2130903040;
		}

		public partial class String
		{
			public const int app_name = 2130968576;
			public const int user_support = 2130968577;
		}

		public partial class Style
		{
			public const int cancelTheme = 2131034112;
			public const int Theme_Splash = 2131034113;
		}
	}
}
