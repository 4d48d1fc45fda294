/*
 * Shows a support form with contact and message fields. The send button stays disabled until both
 * fields are non-empty; sending goes through FeedbackRequest under a progress dialog, and a toast
 * reports success or failure. A second button opens an external page through a view intent, and
 * the Up button closes the screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using Light;
using Light.API;
using System;

namespace Light.NativeUI
{
    [Activity(Label = "@string/user_support", Icon = "@drawable/icon", ParentActivity = typeof(GameActivity))]
    public class FeedbackActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The theme is set before SetContentView so the layout inflates with it.
            SetTheme(Resource.Style.cancelTheme);

            SetContentView(Resource.Layout.FeedbackLayout);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            Window.AddFlags(WindowManagerFlags.TranslucentStatus);

            // Starts disabled because both fields start empty; the shared text handler decides
            // from then on.
            FindViewById<Button>(Resource.Id.sendButton).Enabled = false;
            FindViewById<Button>(Resource.Id.sendButton).Click += sendButton_Click;
            FindViewById<Button>(Resource.Id.vkButton).Click += vkButton_Click;
            FindViewById<EditText>(Resource.Id.contactsTextView).TextChanged += text_TextChanged;
            FindViewById<EditText>(Resource.Id.ticketContentTextView).TextChanged += text_TextChanged;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home is the action bar's Up button enabled above; Finish closes this screen.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
            }

            return base.OnOptionsItemSelected(item);
        }



        private void vkButton_Click(object sender, EventArgs e)
        {
            var uri = Android.Net.Uri.Parse("https://social.example/studio_page");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        private void text_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Whitespace-only text counts as filled here, since only null or empty is checked.
            if (string.IsNullOrEmpty(FindViewById<EditText>(Resource.Id.contactsTextView).Text) || string.IsNullOrEmpty(FindViewById<EditText>(Resource.Id.ticketContentTextView).Text))
                FindViewById<Button>(Resource.Id.sendButton).Enabled = false;
            else
                FindViewById<Button>(Resource.Id.sendButton).Enabled = true;
            return;
        }

        /// <summary>
        /// An async void event handler. The awaited request returns a response object even when it
        /// fails, so success is judged only by Error being null.
        /// </summary>
        private async void sendButton_Click(object sender, EventArgs e)
        {
            string eMail = FindViewById<EditText>(Resource.Id.contactsTextView).Text;
            string ticket_content = FindViewById<EditText>(Resource.Id.ticketContentTextView).Text;
            var progress = ProgressDialog.Show(this, LocalizedResources.PleaseWait.Localized,
                LocalizedResources.Sending.Localized);
            var response = await FeedbackRequest.Request(eMail, ticket_content);
            progress.Cancel();
            if (response.Error == null)
            {
                OnRequestComplete(true);
            }
            else OnRequestComplete(false);
        }

        private void OnRequestComplete(bool success)
        {
            // After a success the button stays disabled to block a duplicate send until the text
            // changes again; after a failure it stays enabled for a retry.
            FindViewById<Button>(Resource.Id.sendButton).Enabled = !success;

            if (success)
                Toast.MakeText(this, LocalizedResources.Success.Localized, ToastLength.Long).Show();
            else
                Toast.MakeText(this, LocalizedResources.Error.Localized, ToastLength.Long).Show();
        }
    }
}
