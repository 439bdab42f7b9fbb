/*
 * Tests login and the information window, checking what stays in Settings and in the main view
 * model after a login succeeds or fails. Each test starts a fresh Telefono, calls Arrancar to
 * reach the login screen, then Ingresar to log in. A failed login, whether from a wrong password
 * or from no network, must leave the user, version and view-model user empty. A successful login
 * stores the user's flags and version, and lets a later Arrancar skip the login screen.
 */
using System.IO;
using BrariTor.Helpers;
using BrariTor.ViewModels;
using Xunit;

namespace BrariTor.Tests
{
    public class IngresoTests
    {
        [Fact]
        public void IngresaYElMenuMuestraSusOpciones()
        {
            using (var telefono = new Telefono())
            {
                telefono.Arrancar();
                Assert.Contains("== Inicio ==", telefono.Ingresar("ana", "ana2024"));
                Assert.Contains("[1] List 9 items\n  1.0 Crear Documento\n  1.1 Consultar Proformas\n  1.2 Consultar Documentos\n  1.3 Documentos sin enviar\n  1.4 Consultar Compras\n  1.5 Lista Productos\n  1.6 Actualización\n  1.7 Impresión\n  1.8 Configuración", telefono.Hacer("menu"));

                // Lo que queda guardado: el usuario y sus permisos, y la versión de la aplicación.
                Assert.Equal("ana", Settings.Usuario);
                // The password is kept in a form that ContrasennaGuardada can check, but the plain
                // text never appears in Settings.xml.
                Assert.True(Telefono.ContrasennaGuardada("ana2024"));
                Assert.DoesNotContain("ana2024", File.ReadAllText(Path.Combine(telefono.Carpeta, "Settings.xml")));
                Assert.Equal("True", Settings.HaceVentas);
                Assert.Equal("False", Settings.AppUsaERP);
                Assert.Equal("Distribuidora Central del Valle S.A.", Settings.NombreEmisor);
                Assert.Equal("1.0", Settings.Version);
                // The logged-in user object is held by the MainViewModel singleton, and the
                // seller's tax id and warehouse code come from it.
                var usuario = MainViewModel.GetInstance()._Usuario;
                Assert.Equal("3101456789", usuario.CedulaEmisor);
                Assert.Equal("01", usuario.CodigoBodega);
            }
        }

        [Fact]
        public void ContrasennaEquivocadaSeRechazaYNoGuardaNada()
        {
            using (var telefono = new Telefono())
            {
                telefono.Arrancar();
                // A password that differs from the valid one is rejected with an alert, and
                // accepting the alert returns to the login screen.
                Assert.Contains("!! Alerta: Usuario o contraseña incorrectos [Aceptar]", telefono.Ingresar("ana", "ana2025"));
                Assert.Contains("== Ingresar ==", telefono.Hacer("answer Aceptar"));
                Assert.Equal("", Settings.Usuario);
                Assert.Equal("", Settings.Version);
                // A failed login leaves the singleton's user null as well as the settings empty.
                Assert.Null(MainViewModel.GetInstance()._Usuario);
            }
        }

        [Fact]
        public void SinRedNoIngresa()
        {
            using (var telefono = new Telefono())
            {
                telefono.Arrancar();
                // With the network switched off, the login stops with the connection error before
                // any setting is written.
                telefono.Hacer("network off");
                Assert.Contains("!! Error: No hay conexión a Internet [Aceptar]", telefono.Ingresar("ana", "ana2024"));
                Assert.Equal("", Settings.Usuario);
            }
        }

        [Fact]
        public void AlVolverAArrancarSigueConElMismoUsuario()
        {
            using (var telefono = new Telefono())
            {
                telefono.Arrancar();
                telefono.Ingresar("luis", "luis2024");
                // A second Arrancar with a stored session goes straight to the home screen, and
                // the view model holds the plain password in memory.
                Assert.Contains("== Inicio ==", telefono.Arrancar());
                Assert.Equal("luis", MainViewModel.GetInstance()._Usuario.Usuario);
                Assert.Equal("luis2024", MainViewModel.GetInstance()._Usuario.Contrasena);
                telefono.Hacer("menu");
                Assert.Contains("== Configuración ==", telefono.Abrir("Configuración"));
            }
        }

        [Fact]
        public void LaInformacionMuestraLaVersionYAbreLosContactos()
        {
            using (var telefono = new Telefono())
            {
                telefono.Arrancar();
                telefono.Ingresar("ana", "ana2024");
                // Button 1 on the home screen opens the information window with the version and
                // the contact images.
                string ventana = telefono.Hacer("tap 1");
                Assert.Contains("Versión 1.0 (1)", ventana);
                Assert.Contains("[1] Image \"whatsapp\"", ventana);
                Assert.Contains(">> Abre https://wa.me/50600000000", telefono.Hacer("tap 1"));
                Assert.Contains(">> Abre mailto:info@example.com", telefono.Hacer("tap 4"));
                // Button 6 closes the window, so the screen no longer shows a window section.
                Assert.DoesNotContain("-- ventana --", telefono.Hacer("tap 6"));
            }
        }
    }
}
