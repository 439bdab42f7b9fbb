/*
 * Popup page whose content is declared in its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;

namespace BrariTor.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReciboClienteSeleccionadoPopup : PopupPage
	{
		public ReciboClienteSeleccionadoPopup ()
		{
			// Builds the XAML-declared controls; named elements are usable only after this call.
			InitializeComponent ();
		}
	}
}
