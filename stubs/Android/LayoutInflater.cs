// Stand-in for the device's layout inflater: builds the views of an app's layout resource
// (Resources/layout/NAME.xml beside the app) from its numeric id, as Xamarin's Resource class
// numbers them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	static class LayoutInflater
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		static Type ResourceClass(string nested)
		{
			return AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(a.GetName().Name + ".Resource+" + nested))
				.FirstOrDefault(t => t != null);
		}

		static string NameOf(string nested, int id)
		{
			return ResourceClass(nested)?.GetFields(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)?.Name;
		}

		public static int IdOf(string name)
		{
			var field = ResourceClass("Id")?.GetField(name);
			return field == null ? 0 : (int)field.GetRawConstantValue();
		}

		public static View Inflate(int layoutResID)
		{
			string name = NameOf("Layout", layoutResID);
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml");
			return Build(XDocument.Load(path).Root);
		}

		static View Build(XElement element)
		{
			View view;
			switch (element.Name.LocalName)
			{
				case "Button": view = new Button(null); break;
				case "EditText": view = new EditText(null); break;
				case "TextView": view = new TextView(null); break;
				// Any other element, FrameLayout or ImageView included, becomes a LinearLayout
				// holding its children here, unlike Android's inflater, which builds the class the
				// tag names.
				default:
					var group = new LinearLayout(null);
					foreach (var child in element.Elements())
						group.AddView(Build(child));
					view = group;
					break;
			}

			string id = (string)element.Attribute(android + "id");
			if (id != null)
				view.Id = IdOf(id.Substring(id.IndexOf('/') + 1));
			if (view is TextView textView && element.Attribute(android + "text") != null)
				textView.Text = (string)element.Attribute(android + "text");
			return view;
		}
	}
}
