/*
 * Checks each TSucursal job against a live MariaDB holding known branches, building a fresh
 * TSucursal for each case through Nueva. The tests cover ListKey loading typed columns and logging
 * a miss to Mensajes.log, and ListKey seeing another connection's uncommitted change. They check
 * that Listar combines filters and replaces ColsList on every call, that Next_Identity keeps
 * counting across instances, and that an unreachable server turns every job into false or -1 with
 * MsgError set.
 */
using MySqlConnector;
using System;
using System.IO;
using System.Linq;
using WELVAVEX.AccesoDatos;
using WELVAVEX.AccesoTablas;
using WELVAVEX.Operacion;
using Xunit;

namespace WELVAVEX.Tests
{
    /// <summary>
    /// Runs TSucursal's jobs against the MariaDB that db/setup.sh loads with db/schema.sql's branches.
    /// </summary>
    public class TSucursalTests
    {
        private static readonly string _Conexion = Environment.GetEnvironmentVariable("WELVAVEX_CONEXION")
            ?? "Server=localhost;Database=welvavex;User ID=welvavex;Password=welvavex";

        /// <summary>
        /// The defaults of 0 fit Listar and Next_Identity, which do not use the key; each call gets
        /// its own Acceso_Generico.
        /// </summary>
        private static TSucursal Nueva(short pEmpresa = 0, short pSucursal = 0)
        {
            TSucursal V_Sucursal = new TSucursal(new Acceso_Generico(_Conexion));
            V_Sucursal.Cols.Emp_Id = pEmpresa;
            V_Sucursal.Cols.Suc_Id = pSucursal;
            return V_Sucursal;
        }

        [Fact]
        public void ListKey_CargaLaSucursalDeLaLlave_YFallaSinFila()
        {
            TSucursal V_Sucursal = Nueva(1, 1);
            Assert.True(V_Sucursal.ListKey(), V_Sucursal.MsgError);
            Assert.Equal(1, V_Sucursal.Cols.Suc_Id);
            Assert.Equal("Central", V_Sucursal.Cols.Suc_Nombre);
            Assert.Equal(10.50m, V_Sucursal.Cols.Suc_Porcentaje_A);
            Assert.True(V_Sucursal.Cols.Suc_Cedi);
            Assert.Equal(850.5, V_Sucursal.Cols.Suc_Mts2);
            Assert.Equal(new DateTime(2015, 3, 1, 8, 0, 0), V_Sucursal.Cols.Suc_Fec_Apertura);
            Assert.Null(V_Sucursal.Cols.Suc_Regimen_Fax);

            string V_Log = Path.Combine(AppContext.BaseDirectory, "Mensajes.log");
            // File.Delete ignores a missing file, and after it ReadAllText finds the log only if
            // the failing ListKey wrote it.
            File.Delete(V_Log);
            Assert.False(Nueva(1, 99).ListKey());
            // The line ends with the class name, the method and the message, which are the parts
            // Metodos.Save_Msg joins.
            Assert.EndsWith("TSucursal.ListKey: No se encontró el registro", File.ReadAllText(V_Log).TrimEnd());
        }

        [Fact]
        public void ListKey_LeeSinBloqueoLoQueOtraTransaccionNoConfirmo()
        {
            using (MySqlConnection V_Otra = new MySqlConnection(_Conexion))
            {
                V_Otra.Open();
                // The transaction is disposed without Commit, so the change to branch (2,1) is
                // rolled back. Finding (2,2) shows that ListKey read a change that was never
                // committed.
                using (MySqlTransaction V_Transaccion = V_Otra.BeginTransaction())
                {
                    new MySqlCommand("UPDATE Sucursal SET Suc_Id = 2 WHERE Emp_Id = 2 AND Suc_Id = 1", V_Otra, V_Transaccion).ExecuteNonQuery();
                    Assert.True(Nueva(2, 2).ListKey());
                }
            }
        }

        [Fact]
        public void Listar_CombinaLosFiltros_YCadaListadoTraeSoloSusFilas()
        {
            TSucursal V_Sucursal = Nueva();
            // Empresa 1 with Cadena 2 must yield exactly branches 2 and 3, in that order.
            Assert.True(V_Sucursal.Listar(new ParamFilter { Empresa = 1, Cadena = 2 }), V_Sucursal.MsgError);
            Assert.Equal(new short[] { 2, 3 }, V_Sucursal.ColsList.Select(pCols => pCols.Suc_Id));
            Assert.All(V_Sucursal.ColsList, pCols => Assert.Equal(1, pCols.Emp_Id));

            Assert.True(V_Sucursal.Listar(new ParamFilter { Empresa = 2 }));
            // The same instance now holds a single row, so Listar replaces ColsList instead of
            // appending to it.
            Assert.Equal(new short[] { 1 }, V_Sucursal.ColsList.Select(pCols => pCols.Suc_Id));
            Assert.Equal(2, V_Sucursal.ColsList[0].Emp_Id);

            // A filter that matches no rows returns false with a message, not true with an empty
            // list.
            Assert.False(V_Sucursal.Listar(new ParamFilter { Empresa = 2, Cadena = 1 }));
            Assert.Equal("No hay datos por mostrar", V_Sucursal.MsgError);
        }

        [Fact]
        public void Next_Identity_DaNumerosConsecutivos()
        {
            TSucursal V_Sucursal = Nueva();
            int V_Primero = V_Sucursal.Next_Identity();
            Assert.True(V_Primero > 0, V_Sucursal.MsgError);
            Assert.Equal(V_Primero + 1, V_Sucursal.Next_Identity());
            // The count continues on a new instance: if the first call gives 7, the next gives 8
            // and a fresh TSucursal gives 9.
            Assert.Equal(V_Primero + 2, Nueva().Next_Identity());
        }

        [Fact]
        public void SinServidor_CadaTrabajoFallaConMsgError()
        {
            // Nothing is expected to listen on port 1, so every job fails at the connection.
            // MsgError is cleared between the checks so that each NotEmpty sees the message of its
            // own job.
            TSucursal V_Sucursal = new TSucursal(new Acceso_Generico("Server=localhost;Port=1;Database=welvavex"));
            Assert.False(V_Sucursal.ListKey());
            Assert.NotEmpty(V_Sucursal.MsgError);
            V_Sucursal.MsgError = "";
            Assert.False(V_Sucursal.Listar(new ParamFilter()));
            Assert.NotEmpty(V_Sucursal.MsgError);
            V_Sucursal.MsgError = "";
            Assert.Equal(-1, V_Sucursal.Next_Identity());
            Assert.NotEmpty(V_Sucursal.MsgError);
        }
    }
}
