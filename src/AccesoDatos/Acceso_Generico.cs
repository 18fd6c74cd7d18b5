using MySqlConnector;

namespace WELVAVEX.AccesoDatos
{
    /// <summary>
    /// The connection that a caller hands to the table classes. Queries and procedures open and
    /// close Conexion themselves.
    /// </summary>
    public class Acceso_Generico
    {
        public MySqlConnection Conexion { get; }
        public Acceso_Generico(string pCadenaConexion)
        {
            Conexion = new MySqlConnection(pCadenaConexion);
        }
    }
}
