// Stand-in for the Plugin.Permissions package (no registry here serves it). The phone asks the
// person at the screen the first time an app requests a permission, as Android does; the
// answer is kept with the app's data, and after a refusal the app is told to explain why.
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AndroidDevice;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Camera, Location, Photos, Storage }

    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }
}

namespace Plugin.Permissions
{
    public abstract class BasePermission
    {
        internal abstract Permission Permiso { get; }
        internal abstract string Pregunta { get; }
    }

    public class StoragePermission : BasePermission
    {
        internal override Permission Permiso => Permission.Storage;
        internal override string Pregunta => "¿Permitir que la aplicación acceda a fotos, contenido multimedia y archivos del dispositivo?";
    }

    public class CrossPermissions
    {
        public static CrossPermissions Current { get; } = new CrossPermissions();

        private static string Archivo => Path.Combine(AndroidPhone.Current.DataFolder, "permissions.txt");

        private static PermissionStatus Estado(Permission permiso)
        {
            string linea = File.Exists(Archivo) ? File.ReadAllLines(Archivo).LastOrDefault(l => l.StartsWith(permiso + "=")) : null;
            return linea == null ? PermissionStatus.Unknown : (PermissionStatus)System.Enum.Parse(typeof(PermissionStatus), linea.Split('=')[1]);
        }

        public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new()
        {
            PermissionStatus estado = Estado(new T().Permiso);
            return Task.FromResult(estado == PermissionStatus.Granted ? estado : PermissionStatus.Denied);
        }

        /// <summary>True once the person has refused the permission.</summary>
        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission) =>
            Task.FromResult(Estado(permission) == PermissionStatus.Denied);

        public async Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new()
        {
            T permiso = new T();
            if (Estado(permiso.Permiso) == PermissionStatus.Granted)
                return PermissionStatus.Granted;
            bool permitido = await AndroidPhone.Current.Ask("Permiso", permiso.Pregunta, "Permitir", "Rechazar");
            PermissionStatus estado = permitido ? PermissionStatus.Granted : PermissionStatus.Denied;
            File.AppendAllLines(Archivo, new[] { permiso.Permiso + "=" + estado });
            return estado;
        }
    }
}
