/*
 * Wraps an AlertDialog around an inflated confirmation layout and exposes its title, body and
 * button labels as write-only properties. A caller creates it with a context, sets the text
 * properties and ConfirmCommand, then calls Show. Both buttons dismiss the dialog.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Dranovex.Mobile.Android.Utilities
{
    public class MorpheusDialog
    {
        private readonly TextView _txtBody;
        private readonly TextView _txtTitle;
        private readonly Button   _btnCancel;
        private readonly Button   _btnConfirm;
        private readonly AlertDialog _dialog;

        /// <summary>
        /// The layout is inflated with a null parent and attached only through SetView. The cancel
        /// handler is wired once here and does nothing but dismiss.
        /// </summary>
        public MorpheusDialog(Context context)
        {
            _dialog = new AlertDialog.Builder(context).Create();
            
            var view   = LayoutInflater.FromContext(context).Inflate(Resource.Layout.dialog_email_invite_confirmation, null);
            _dialog.SetView(view);
            
            _txtTitle     = view.FindViewById<TextView>(Resource.Id.text_title);
            _txtBody      = view.FindViewById<TextView>(Resource.Id.text_body);
            _btnConfirm   = view.FindViewById<Button>(Resource.Id.button_confirm);
            _btnCancel    = view.FindViewById<Button>(Resource.Id.button_cancel);

            _btnCancel.Click += (sender, e) => { _dialog.Dismiss(); };
        }

        /// <summary>
        /// Gone rather than Invisible, so a hidden title takes no space in the layout.
        /// </summary>
        public void ShowDialogTitle(bool visible)
        {
            _txtTitle.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        public string Title
        {
            set => _txtTitle.Text = value;
        }

        public string Message
        {
            set => _txtBody.Text = value;
        }

        public string ConfirmText
        {
            set => _btnConfirm.Text = value;
        }

        public string CancelText
        {
            set => _btnCancel.Text = value;
        }

        /// <summary>
        /// Each assignment adds another Click handler instead of replacing the earlier one, so
        /// assigning twice runs both commands. The command runs with a null parameter before the
        /// dialog closes.
        /// </summary>
        public System.Windows.Input.ICommand ConfirmCommand
        {
            set => _btnConfirm.Click += (sender, e) =>
            {
                value.Execute(null);
                _dialog.Dismiss();
            };
        }
        
        public void Show()
        {
            _dialog.Show();
        }

        public void Dismiss()
        {
            _dialog.Dismiss();
        }
    }
}
