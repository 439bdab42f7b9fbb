/*
 * Exercises the password change screen through the Telefono harness, which takes text commands
 * such as tap, type and answer and returns the screen text that the assertions search. Two helpers
 * open the form after login and fill its three fields. The facts check that a change lasts across
 * restarts and that refused attempts keep the old password.
 */
using BrariTor.Helpers;
using Xunit;

namespace BrariTor.Tests
{
    public class ConfiguracionTests
    {
        /// <summary>
        /// Starts the app, logs in and opens Configuración from the menu. The final tap must show
        /// the current password entry, because Guardar types into fields 1 to 3 of that form.
        /// </summary>
        private static void AbrirCambioContrasenna(Telefono telefono, string usuario, string contrasenna)
        {
            telefono.Arrancar();
            telefono.Ingresar(usuario, contrasenna);
            telefono.Hacer("menu");
            telefono.Abrir("Configuración");
            Assert.Contains("[1] Entry \"Digite la contraseña actual\"", telefono.Hacer("tap 1"));
        }

        /// <summary>
        /// Fields 1 to 3 take the current, new and repeated password, and tap 5 saves. Returns the
        /// screen after saving so callers can assert the alert.
        /// </summary>
        private static string Guardar(Telefono telefono, string actual, string nueva, string repetir)
        {
            telefono.Hacer("type 1 " + actual);
            telefono.Hacer("type 2 " + nueva);
            telefono.Hacer("type 3 " + repetir);
            return telefono.Hacer("tap 5");
        }

        [Fact]
        public void CambiaLaContrasennaYSoloLaNuevaSirve()
        {
            using (var telefono = new Telefono())
            {
                AbrirCambioContrasenna(telefono, "marta", "marta2024");
                Assert.Contains("!! Cambiar Contraseña: Contraseña actualizada correctamente [Aceptar]",
                    Guardar(telefono, "marta2024", "nueva77", "nueva77"));
                // Accepting the success alert closes the form, so the window marker must be gone.
                Assert.DoesNotContain("-- ventana --", telefono.Hacer("answer Aceptar"));
                Assert.True(Telefono.ContrasennaGuardada("nueva77"));

                // El teléfono guardó la nueva contraseña para el siguiente inicio.
                Assert.Contains("== Inicio ==", telefono.Arrancar());
                // Restarting the same phone skips login and lands on Inicio, and the shared view
                // model instance already holds the new password.
                Assert.Equal("nueva77", BrariTor.ViewModels.MainViewModel.GetInstance()._Usuario.Contrasena);

                // A fresh phone must log in again: the old password is refused and the new one
                // accepted.
                telefono.ArrancarNueva();
                Assert.Contains("Usuario o contraseña incorrectos", telefono.Ingresar("marta", "marta2024"));
                telefono.Hacer("answer Aceptar");
                Assert.Contains("== Inicio ==", telefono.Ingresar("marta", "nueva77"));
            }
        }

        [Fact]
        public void LosErroresDejanLaVentanaYLaContrasenna()
        {
            using (var telefono = new Telefono())
            {
                AbrirCambioContrasenna(telefono, "ana", "ana2024");
                Assert.Contains("!! Alerta: La contraseña nueva y la repetida no coinciden [Aceptar]",
                    Guardar(telefono, "ana2024", "nueva77", "nueva78"));
                telefono.Hacer("answer Aceptar");
                // The new and the blank repeat also differ, yet the missing field alert is shown,
                // so the blank check runs before the comparison.
                Assert.Contains("!! Alerta: Por favor complete todos los campos [Aceptar]",
                    Guardar(telefono, "ana2024", "nueva77", ""));
                telefono.Hacer("answer Aceptar");
                Assert.Contains("!! Cambiar Contraseña: Error: Usuario o contraseña actual incorrectos [Aceptar]",
                    Guardar(telefono, "otra", "nueva77", "nueva77"));
                // The form stays open after the wrong current password error, and the stored
                // password is still the old one.
                Assert.Contains("-- ventana --", telefono.Hacer("answer Aceptar"));
                Assert.True(Telefono.ContrasennaGuardada("ana2024"));
            }
        }
    }
}
