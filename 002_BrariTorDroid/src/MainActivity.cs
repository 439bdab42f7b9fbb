/*
 * Android launcher activity that starts Xamarin.Forms, loads the shared App and passes back
 * presses through the popup library.
 */
using Android.App;
using Android.OS;

namespace BrariTor.Droid
{
    [Activity(Label = "BrariTor", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Forms must be initialized before new App() builds any pages.
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }

        public override void OnBackPressed()
        {
            // Las ventanas emergentes reciben primero el botón atrás.
            Rg.Plugins.Popup.Popup.SendBackPressed(base.OnBackPressed);
        }
    }
}
