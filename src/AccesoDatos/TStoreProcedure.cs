using MySqlConnector;
using System;
using System.Data;

namespace WELVAVEX.AccesoDatos
{
    /// <summary>
    /// Runs the stored procedure SpName. When ResultData is true, its result set is kept in Data.
    /// Execute reports failure through its return value and MSG_Error instead of throwing.
    /// </summary>
    public class TStoreProcedure
    {
        private readonly MySqlConnection _Conexion;
        public string SpName { get; set; }
        public bool ResultData { get; set; }
        public DataTable Data { get; private set; } = new DataTable();
        public string MSG_Error { get; private set; } = "";

        public TStoreProcedure(MySqlConnection pConexion)
        {
            _Conexion = pConexion;
        }

        public bool Execute()
        {
            try
            {
                MySqlCommand V_Comando = new MySqlCommand(SpName, _Conexion);
                V_Comando.CommandType = CommandType.StoredProcedure;
                _Conexion.Open();
                Data = new DataTable();
                using (MySqlDataReader V_Lector = V_Comando.ExecuteReader())
                {
                    if (ResultData)
                    {
                        Data.Load(V_Lector);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                MSG_Error = e.Message;
                return false;
            }
            finally
            {
                _Conexion.Close();
            }
        }
    }
}
