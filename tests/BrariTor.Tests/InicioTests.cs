/*
 * Tests the login screen and what Arrancar does with settings left over from an earlier run.
 * Preparar writes settings before the app starts. A stored version that differs from the app's 1.0
 * wipes the settings. A matching version with no password keeps them, and the login screen still
 * opens.
 */
using BrariTor.Helpers;
using Xunit;

namespace BrariTor.Tests
{
    public class InicioTests
    {
        [Fact]
        public void IngresarConUnCampoVacioMuestraLaAlerta()
        {
            using (var telefono = new Telefono())
            {
                string pantalla = telefono.Arrancar();
                Assert.Contains("[1] Entry \"Usuario\": ", pantalla);
                Assert.Contains("[2] Entry \"Contraseña\": ", pantalla);
                Assert.Contains("[3] Button \"Ingresar\"", pantalla);

                Assert.Contains("[1] Entry \"Usuario\": ana", telefono.Hacer("type 1 ana"));
                // With the user typed but the password left empty, Ingresar is refused with an
                // alert.
                Assert.Contains("!! Alerta: Por favor digite la contraseña [Aceptar]", telefono.Hacer("tap 3"));
                // Accepting the alert leaves no alert on the screen, and the user stays on the
                // login form.
                Assert.DoesNotContain("!!", telefono.Hacer("answer Aceptar"));
            }
        }

        [Fact]
        public void OtraVersionBorraLosAjustesYAbreElIngreso()
        {
            using (var telefono = new Telefono())
            {
                // Settings are written before Arrancar runs, as if they remained from an earlier
                // install.
                telefono.Preparar(() =>
                {
                    Settings.Usuario = "ana";
                    Settings.Contrasenna = "clave";
                    Settings.HaceVentas = "True";
                    // Because version 0.9 differs from 1.0, start-up clears every stored setting,
                    // the password included.
                    Settings.Version = "0.9";
                });
                Assert.Contains("[3] Button \"Ingresar\"", telefono.Arrancar());
                Assert.Equal("", Settings.Usuario);
                Assert.Equal("", Settings.Contrasenna);
                Assert.Equal("", Settings.HaceVentas);
            }
        }

        [Fact]
        public void SinContrasennaLaMismaVersionConservaLosAjustes()
        {
            using (var telefono = new Telefono())
            {
                telefono.Preparar(() =>
                {
                    Settings.Usuario = "ana";
                    Settings.HaceVentas = "True";
                    // With the same version and no password, start-up keeps the stored user and
                    // flags but still asks for a login.
                    Settings.Version = "1.0";
                });
                Assert.Contains("[3] Button \"Ingresar\"", telefono.Arrancar());
                Assert.Equal("ana", Settings.Usuario);
                Assert.Equal("True", Settings.HaceVentas);
            }
        }
    }
}
