using MySqlConnector;
using System;
using System.Collections.Generic;
using System.Data;

namespace WELVAVEX.AccesoDatos
{
    public enum OperadoresFiltros
    {
        Igual
    }

    /// <summary>
    /// A column of a table in the query, named by the table's alias.
    /// </summary>
    public class TField
    {
        private readonly string _Nombre;
        public TField(string pAlias, string pCampo)
        {
            _Nombre = pAlias + "." + pCampo;
        }
        public override string ToString()
        {
            return _Nombre;
        }
    }

    /// <summary>
    /// The table that a query reads. SinBloqueo asks for a read without locks.
    /// </summary>
    public class TFrom
    {
        public string Tabla { get; }
        public string Alias { get; }
        public bool SinBloqueo { get; }
        public TFrom(string pTabla, string pAlias, bool pSinBloqueo)
        {
            Tabla = pTabla;
            Alias = pAlias;
            SinBloqueo = pSinBloqueo;
        }
    }

    /// <summary>
    /// A value that a filter compares with. It is sent as a command parameter.
    /// </summary>
    public class TValue
    {
        public object Valor { get; }
        public TValue(object pValor)
        {
            Valor = pValor;
        }
    }

    /// <summary>
    /// Builds SELECT A.col, ... FROM table A WHERE ... AND ... and loads its rows into Data. Open
    /// reports failure through its return value and MSG_Error instead of throwing.
    /// </summary>
    public class TQuery
    {
        private static readonly Dictionary<OperadoresFiltros, string> _Operadores =
            new Dictionary<OperadoresFiltros, string> { { OperadoresFiltros.Igual, "=" } };
        private readonly MySqlConnection _Conexion;
        private readonly MySqlCommand _Comando = new MySqlCommand();
        private readonly List<string> _Campos = new List<string>();
        private readonly List<string> _Filtros = new List<string>();
        private TFrom _From;
        public DataTable Data { get; private set; } = new DataTable();
        public int RowCount { get { return Data.Rows.Count; } }
        public string MSG_Error { get; private set; } = "";

        public TQuery(MySqlConnection pConexion)
        {
            _Conexion = pConexion;
        }

        public void Selected(TField pCampo)
        {
            _Campos.Add(pCampo.ToString());
        }

        public void From(TFrom pFrom)
        {
            _From = pFrom;
        }

        public void Where(TField pCampo, OperadoresFiltros pOperador, TValue pValor)
        {
            string V_Parametro = "@p" + _Comando.Parameters.Count;
            _Comando.Parameters.AddWithValue(V_Parametro, pValor.Valor);
            _Filtros.Add(pCampo + " " + _Operadores[pOperador] + " " + V_Parametro);
        }

        public bool Open()
        {
            try
            {
                _Comando.CommandText = "SELECT " + string.Join(", ", _Campos) + " FROM " + _From.Tabla + " " + _From.Alias;
                if (_Filtros.Count > 0)
                {
                    _Comando.CommandText += " WHERE " + string.Join(" AND ", _Filtros);
                }
                _Comando.Connection = _Conexion;
                _Conexion.Open();
                // MariaDB has no read without locks; a READ UNCOMMITTED transaction reads the same.
                _Comando.Transaction = _From.SinBloqueo ? _Conexion.BeginTransaction(IsolationLevel.ReadUncommitted) : null;
                Data = new DataTable();
                using (MySqlDataReader V_Lector = _Comando.ExecuteReader())
                {
                    Data.Load(V_Lector);
                }
                _Comando.Transaction?.Commit();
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
