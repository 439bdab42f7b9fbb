// The operations of the company's web service stand-in, each named as on the wire and working
// on the store (a DataSet with the tables of Seed.xml).
using System.Data;
using System.Linq;

namespace WebServiceFEApp
{
    public class Operaciones
    {
        private readonly DataSet almacen = new DataSet();
        private readonly string archivo;

        public Operaciones(string archivo)
        {
            this.archivo = archivo;
            almacen.ReadXml(archivo, XmlReadMode.ReadSchema);
        }

        private void Guardar() => almacen.WriteXml(archivo, XmlWriteMode.WriteSchema);

        private static DataSet Respuesta(DataTable tabla)
        {
            var ds = new DataSet("NewDataSet");
            tabla.TableName = "Table";
            ds.Tables.Add(tabla);
            return ds;
        }

        /// <summary>The user with that name and password, or null.</summary>
        private DataRow Usuario(string usuario, string contrasenna) =>
            almacen.Tables["Usuarios"].Rows.Cast<DataRow>().FirstOrDefault(r =>
                (string)r["Usuario"] == usuario && (string)r["Contrasena"] == contrasenna);

        private DataRow Emisor(string cedula) =>
            almacen.Tables["Emisores"].Rows.Cast<DataRow>().First(r => (string)r["CedulaEmisor"] == cedula);

        /// <summary>
        /// The user's row with the columns of the app's user (its own and its issuer's); a table
        /// with no rows when user and password do not match.
        /// </summary>
        public DataSet VerificaAccesoAppOS(Peticion p)
        {
            DataTable usuarios = almacen.Tables["Usuarios"], emisores = almacen.Tables["Emisores"];
            DataTable tabla = usuarios.Clone();
            foreach (DataColumn columna in emisores.Columns)
                if (!tabla.Columns.Contains(columna.ColumnName))
                    tabla.Columns.Add(columna.ColumnName, columna.DataType);
            DataRow usuario = Usuario(p["Usuario"], p["Contraseña"]);
            if (usuario != null)
            {
                DataRow fila = tabla.NewRow();
                foreach (DataColumn columna in usuarios.Columns)
                    fila[columna.ColumnName] = usuario[columna];
                DataRow emisor = Emisor((string)usuario["CedulaEmisor"]);
                foreach (DataColumn columna in emisores.Columns)
                    fila[columna.ColumnName] = emisor[columna];
                tabla.Rows.Add(fila);
            }
            return Respuesta(tabla);
        }

        /// <summary>Replaces the user's password when the current one is right.</summary>
        public string ActualizarContrasenna(Peticion p)
        {
            DataRow usuario = Usuario(p["Usuario"], p["Contraseña"]);
            if (usuario == null || (string)usuario["CedulaEmisor"] != p["CedulaEmisor"])
                return "Error: Usuario o contraseña actual incorrectos";
            if (string.IsNullOrEmpty(p["ContraseñaNueva"]))
                return "Error: La contraseña nueva está en blanco";
            usuario["Contrasena"] = p["ContraseñaNueva"];
            Guardar();
            return "Contraseña actualizada correctamente";
        }
    }
}
