using System.Data;
using WELVAVEX.AccesoDatos;

namespace WELVAVEX.AccesoTablas
{
    /// <summary>
    /// Base of the table classes: the connection they read through and the DataSet their results
    /// are added to.
    /// </summary>
    public class TManagerTable
    {
        protected Acceso_Generico _Transaccion;
        protected DataSet _Data = new DataSet();
        protected bool _Eof;
        public string MsgError { get; set; }

        public TManagerTable(Acceso_Generico pConexion)
        {
            _Transaccion = pConexion;
        }

        /// <summary>
        /// Takes every table out of _Data, so that the next table added is Tables[0].
        /// </summary>
        public void Clear()
        {
            _Data.Tables.Clear();
        }
    }
}
