/*
 * Reads rows of the Sucursal table into typed TRegSucursal records, and fetches a consecutive
 * number from a stored procedure. ListKey loads the single row matching the key already set in
 * Cols. Listar loads the rows matching optional ParamFilter values into ColsList. Both build the
 * same column list, clear the inherited _Data, add the query result as its first table, then map
 * each DataRow through Record_Col. Failures return false (or -1 from Next_Identity) and leave the
 * reason in MsgError.
 */
using System.Data;
using WELVAVEX.AccesoDatos;
using WELVAVEX.AccesoTablas;
using WELVAVEX.Mensajes;
using System;
using System.Collections.Generic;

namespace WELVAVEX.Operacion
{
    /// <summary>
    /// Relies on the base class for _Transaccion (the connection), the _Data DataSet, the _Eof
    /// flag, Clear and MsgError; every query here runs on that shared connection.
    /// </summary>
    public class TSucursal : TManagerTable
    {
        /// <summary>
        /// Cols is both the input and the output of ListKey: its Emp_Id and Suc_Id are read as the
        /// key, then it is replaced by the loaded record. Record_Col also reassigns it for every
        /// row it maps, so after Listar it holds the last row of the list.
        /// </summary>
        public TRegSucursal Cols { get; set; }
        /// <summary>
        /// Filled only by Record_Load_List, which empties it first; it is left untouched when a
        /// query fails or returns no rows.
        /// </summary>
        public List<TRegSucursal> ColsList { get; set; }
        /// <summary>
        /// Starts with an empty record, an empty list and no error text, so MsgError is only
        /// non-empty after a failed call.
        /// </summary>
        public TSucursal(Acceso_Generico pConexion) : base(pConexion)
        {
            Cols = new TRegSucursal();
            ColsList = new List<TRegSucursal>();
            MsgError = "";
        }

        /// <summary>
        /// Returns true and fills Cols when a Sucursal row matches the key pair; otherwise returns
        /// false, logs the reason through Metodos.Save_Msg and copies it to MsgError.
        /// </summary>
        public bool ListKey()
        {
            try
            {
                TQuery V_Query = new TQuery(_Transaccion.Conexion);
                V_Query.Selected(new TField("A", "Emp_Id"));
                V_Query.Selected(new TField("A", "Suc_Id"));
                V_Query.Selected(new TField("A", "Cadena_Id"));
                V_Query.Selected(new TField("A", "Calendario_Id"));
                V_Query.Selected(new TField("A", "Zona_Id"));
                V_Query.Selected(new TField("A", "Nivel1_id"));
                V_Query.Selected(new TField("A", "Nivel2_id"));
                V_Query.Selected(new TField("A", "Nivel3_id"));
                V_Query.Selected(new TField("A", "Suc_Nombre"));
                V_Query.Selected(new TField("A", "Suc_Direccion"));
                V_Query.Selected(new TField("A", "Suc_Email"));
                V_Query.Selected(new TField("A", "Suc_Fax"));
                V_Query.Selected(new TField("A", "Suc_Telefono"));
                V_Query.Selected(new TField("A", "Suc_Porcentaje_A"));
                V_Query.Selected(new TField("A", "Suc_Porcentaje_B"));
                V_Query.Selected(new TField("A", "Suc_Porcentaje_C"));
                V_Query.Selected(new TField("A", "Suc_Cedi"));
                V_Query.Selected(new TField("A", "Suc_administrador"));
                V_Query.Selected(new TField("A", "Suc_Mts2"));
                V_Query.Selected(new TField("A", "Suc_Cantidad_Personal"));
                V_Query.Selected(new TField("A", "Suc_Tipo"));
                V_Query.Selected(new TField("A", "Suc_Proforma"));
                V_Query.Selected(new TField("A", "Suc_Preventa"));
                V_Query.Selected(new TField("A", "Suc_Fec_Apertura"));
                V_Query.Selected(new TField("A", "Suc_Fec_Actualizacion"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Nombre"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Telefono"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Fax"));
                V_Query.Selected(new TField("A", "Suc_Regimen_email"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Cedula_Juridica"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Razon_Social"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Direccion"));
                V_Query.Selected(new TField("A", "Suc_Credito"));
                V_Query.Selected(new TField("A", "Suc_Garantia"));
                V_Query.Selected(new TField("A", "Suc_Apartado"));
                V_Query.Selected(new TField("A", "Suc_Anulacion"));
                V_Query.Selected(new TField("A", "Suc_Fecha_Devengado"));
                V_Query.Selected(new TField("A", "Suc_GLN"));
                V_Query.Selected(new TField("A", "TipoSucursal_Id"));
                V_Query.From(new TFrom("Sucursal", "A", true));
                // The key values are read from Cols at this moment, so callers must set
                // Cols.Emp_Id and Cols.Suc_Id before calling; unset values stay at their defaults
                // and filter on those.
                V_Query.Where(new TField("A", "Emp_Id"), OperadoresFiltros.Igual, new TValue(Cols.Emp_Id));
                V_Query.Where(new TField("A", "Suc_Id"), OperadoresFiltros.Igual, new TValue(Cols.Suc_Id));
                if (V_Query.Open())
                {
                    // On an empty result nothing is cleared, so Cols and _Data keep whatever an
                    // earlier call left in them.
                    if (V_Query.RowCount > 0)
                    {
                        _Eof = false;
                        // Clear runs before the add so the new result is _Data.Tables[0], the
                        // table Record_Load reads. If several rows matched, only the first is
                        // mapped.
                        Clear();
                        _Data.Tables.Add(V_Query.Data);
                        Record_Load();
                        return true;
                    }
                    else
                    {
                        Metodos.Save_Msg(this, "No se encontró el registro", "ListKey");
                        MsgError = "No se encontró el registro";
                        return false;
                    }
                }
                else
                {
                    // Open returned false, so the query's own error text is both logged and
                    // exposed to the caller.
                    Metodos.Save_Msg(this, V_Query.MSG_Error, "ListKey");
                    MsgError = V_Query.MSG_Error;
                    return false;
                }
            }
            catch (Exception e)
            {
                // Also catches exceptions thrown while mapping the row in Record_Load, such as a
                // column type mismatch, and reports them as a false result.
                Metodos.Save_Msg(this, e.Message, "ListKey");
                MsgError = e.Message;
                return false;
            }

        }
        //Carga todos los registros ligados a la empresa
        public bool Listar(ParamFilter pParam)
        {
            try
            {
                TQuery V_Query = new TQuery(_Transaccion.Conexion);
                V_Query.Selected(new TField("A", "Emp_Id"));
                V_Query.Selected(new TField("A", "Suc_Id"));
                V_Query.Selected(new TField("A", "Cadena_Id"));
                V_Query.Selected(new TField("A", "Calendario_Id"));
                V_Query.Selected(new TField("A", "Zona_Id"));
                V_Query.Selected(new TField("A", "Nivel1_id"));
                V_Query.Selected(new TField("A", "Nivel2_id"));
                V_Query.Selected(new TField("A", "Nivel3_id"));
                V_Query.Selected(new TField("A", "Suc_Nombre"));
                V_Query.Selected(new TField("A", "Suc_Direccion"));
                V_Query.Selected(new TField("A", "Suc_Email"));
                V_Query.Selected(new TField("A", "Suc_Fax"));
                V_Query.Selected(new TField("A", "Suc_Telefono"));
                V_Query.Selected(new TField("A", "Suc_Porcentaje_A"));
                V_Query.Selected(new TField("A", "Suc_Porcentaje_B"));
                V_Query.Selected(new TField("A", "Suc_Porcentaje_C"));
                V_Query.Selected(new TField("A", "Suc_Cedi"));
                V_Query.Selected(new TField("A", "Suc_administrador"));
                V_Query.Selected(new TField("A", "Suc_Mts2"));
                V_Query.Selected(new TField("A", "Suc_Cantidad_Personal"));
                V_Query.Selected(new TField("A", "Suc_Tipo"));
                V_Query.Selected(new TField("A", "Suc_Proforma"));
                V_Query.Selected(new TField("A", "Suc_Preventa"));
                V_Query.Selected(new TField("A", "Suc_Fec_Apertura"));
                V_Query.Selected(new TField("A", "Suc_Fec_Actualizacion"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Nombre"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Telefono"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Fax"));
                V_Query.Selected(new TField("A", "Suc_Regimen_email"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Cedula_Juridica"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Razon_Social"));
                V_Query.Selected(new TField("A", "Suc_Regimen_Direccion"));
                V_Query.Selected(new TField("A", "Suc_Credito"));
                V_Query.Selected(new TField("A", "Suc_Garantia"));
                V_Query.Selected(new TField("A", "Suc_Apartado"));
                V_Query.Selected(new TField("A", "Suc_Anulacion"));
                V_Query.Selected(new TField("A", "Suc_Fecha_Devengado"));
                V_Query.Selected(new TField("A", "Suc_GLN"));
                V_Query.Selected(new TField("A", "TipoSucursal_Id"));
                V_Query.From(new TFrom("Sucursal", "A", true));
                // Each filter is added only when its value is above zero, so zero or a negative
                // value means "no filter" for that column. With Empresa = 1, Sucursal = 0 and
                // Cadena = 0, every row of company 1 is returned. With all three at zero, the
                // whole table is returned.
                if (pParam.Empresa > 0) { V_Query.Where(new TField("A", "Emp_Id"), OperadoresFiltros.Igual, new TValue(pParam.Empresa)); }
                if (pParam.Sucursal > 0) { V_Query.Where(new TField("A", "Suc_Id"), OperadoresFiltros.Igual, new TValue(pParam.Sucursal)); }
                if (pParam.Cadena > 0) { V_Query.Where(new TField("A", "Cadena_Id"), OperadoresFiltros.Igual, new TValue(pParam.Cadena)); }
                if (V_Query.Open())
                {
                    // Unlike ListKey, the empty case below sets MsgError without calling
                    // Metodos.Save_Msg. It also leaves ColsList and _Data as an earlier call left
                    // them.
                    if (V_Query.RowCount > 0)
                    {
                        _Eof = false;
                        Clear();
                        _Data.Tables.Add(V_Query.Data);
                        Record_Load_List();
                        return true;
                    }
                    else
                    {
                        MsgError = "No hay datos por mostrar";
                        return false;
                    }
                }
                else
                {
                    Metodos.Save_Msg(this, V_Query.MSG_Error, "Listar");
                    MsgError = V_Query.MSG_Error;
                    return false;
                }
            }
            catch (Exception e)
            {
                Metodos.Save_Msg(this, e.Message, "Listar");
                MsgError = e.Message;
                return false;
            }
        }
        /// <summary>
        /// Rebuilds ColsList from every row of the first table in _Data, in the order the query
        /// returned them. Each item is a separate TRegSucursal instance because Record_Col creates
        /// a new one per row.
        /// </summary>
        private void Record_Load_List()
        {
            ColsList.Clear();

            foreach (DataRow Entity in _Data.Tables[0].Rows)
            {
                ColsList.Add(Record_Col(Entity));
            }
        }
        /// <summary>
        /// Assumes the first table has at least one row; ListKey only calls it after checking
        /// RowCount &gt; 0.
        /// </summary>
        private void Record_Load()
        {
            Cols = Record_Col(_Data.Tables[0].Rows[0]);
        }
        /// <summary>
        /// Maps one DataRow into a new TRegSucursal, assigns it to Cols and returns it.
        /// DataRow.Field&lt;T&gt; with a non-nullable T throws InvalidCastException when the column
        /// is DBNull or stored as a different type (for example an Int32 column read as Int16).
        /// That exception propagates to the caller's catch block, which turns it into a false
        /// result.
        /// </summary>
        private TRegSucursal Record_Col(DataRow pItem)
        {
            Cols = new TRegSucursal();
            Cols.Emp_Id = pItem.Field<Int16>("Emp_Id");
            Cols.Suc_Id = pItem.Field<Int16>("Suc_Id");
            Cols.Cadena_Id = pItem.Field<Int16>("Cadena_Id");
            Cols.Calendario_Id = pItem.Field<Int16>("Calendario_Id");
            Cols.Zona_Id = pItem.Field<Int16>("Zona_Id");
            Cols.Nivel1_id = pItem.Field<Int16>("Nivel1_id");
            Cols.Nivel2_id = pItem.Field<Int16>("Nivel2_id");
            Cols.Nivel3_id = pItem.Field<Int16>("Nivel3_id");
            Cols.Suc_Nombre = pItem.Field<string>("Suc_Nombre");
            Cols.Suc_Direccion = pItem.Field<string>("Suc_Direccion");
            Cols.Suc_Email = pItem.Field<string>("Suc_Email");
            Cols.Suc_Fax = pItem.Field<string>("Suc_Fax");
            Cols.Suc_Telefono = pItem.Field<string>("Suc_Telefono");
            Cols.Suc_Porcentaje_A = pItem.Field<decimal>("Suc_Porcentaje_A");
            Cols.Suc_Porcentaje_B = pItem.Field<decimal>("Suc_Porcentaje_B");
            Cols.Suc_Porcentaje_C = pItem.Field<decimal>("Suc_Porcentaje_C");
            Cols.Suc_Cedi = pItem.Field<bool>("Suc_Cedi");
            Cols.Suc_administrador = pItem.Field<string>("Suc_administrador");
            // Suc_Mts2 and Suc_Cantidad_Personal are read as double, while the three percentages
            // above are read as decimal. The database column types must match these exactly for
            // Field<T> to succeed.
            Cols.Suc_Mts2 = pItem.Field<double>("Suc_Mts2");
            Cols.Suc_Cantidad_Personal = pItem.Field<double>("Suc_Cantidad_Personal");
            Cols.Suc_Tipo = pItem.Field<Int16>("Suc_Tipo");
            Cols.Suc_Proforma = pItem.Field<Int32>("Suc_Proforma");
            Cols.Suc_Preventa = pItem.Field<Int32>("Suc_Preventa");
            Cols.Suc_Fec_Apertura = pItem.Field<DateTime>("Suc_Fec_Apertura");
            Cols.Suc_Fec_Actualizacion = pItem.Field<DateTime>("Suc_Fec_Actualizacion");
            Cols.Suc_Regimen_Nombre = pItem.Field<string>("Suc_Regimen_Nombre");
            Cols.Suc_Regimen_Telefono = pItem.Field<string>("Suc_Regimen_Telefono");
            Cols.Suc_Regimen_Fax = pItem.Field<string>("Suc_Regimen_Fax");
            Cols.Suc_Regimen_email = pItem.Field<string>("Suc_Regimen_email");
            Cols.Suc_Regimen_Cedula_Juridica = pItem.Field<string>("Suc_Regimen_Cedula_Juridica");
            Cols.Suc_Regimen_Razon_Social = pItem.Field<string>("Suc_Regimen_Razon_Social");
            Cols.Suc_Regimen_Direccion = pItem.Field<string>("Suc_Regimen_Direccion");
            Cols.Suc_Credito = pItem.Field<Int32>("Suc_Credito");
            Cols.Suc_Garantia = pItem.Field<Int32>("Suc_Garantia");
            Cols.Suc_Apartado = pItem.Field<Int32>("Suc_Apartado");
            Cols.Suc_Anulacion = pItem.Field<Int32>("Suc_Anulacion");
            Cols.Suc_Fecha_Devengado = pItem.Field<DateTime>("Suc_Fecha_Devengado");
            Cols.Suc_GLN = pItem.Field<string>("Suc_GLN");
            Cols.TipoSucursal_Id = pItem.Field<Int16>("TipoSucursal_Id");
            return Cols;
        }

        /// <summary>
        /// Runs the stored procedure PL_Consecutivo with no parameters. Returns the first column of
        /// its first row as an Int32, or -1 when the call fails or throws.
        /// </summary>
        public int Next_Identity()
        {
            // -1 is the only failure signal in the return value; callers need MsgError to learn
            // why.
            int Val_Return = -1;
            try
            {
                TStoreProcedure V_Store = new TStoreProcedure(_Transaccion.Conexion);
                // ResultData is set so that Execute fills V_Store.Data with the procedure's result
                // set, which is read below.
                V_Store.ResultData = true;
                V_Store.SpName = "PL_Consecutivo";
                if (V_Store.Execute())
                {
                    V_Store.Data.TableName = "Consecutivo";
                    // The result is kept in _Data under the name Consecutivo. Clear runs first so
                    // that an earlier call's Consecutivo table does not clash with this one.
                    Clear();
                    _Data.Tables.Add(V_Store.Data);
                    // If the procedure returns no rows, Rows[0] throws and the catch block returns
                    // -1. The first column must be an Int32 for Field<Int32> to succeed.
                    Val_Return = V_Store.Data.Rows[0].Field<Int32>(0);
                }
                else
                {
                    // This path stores the procedure's error text in MsgError without logging it
                    // through Metodos.Save_Msg; only the exception path below logs.
                    MsgError = V_Store.MSG_Error;
                    Val_Return = -1;
                }

                return Val_Return;
            }
            catch (Exception e)
            {
                Metodos.Save_Msg(this, e.Message, "Next_Identity");
                MsgError = e.Message;
                return -1;
            }
        }
    }
}
