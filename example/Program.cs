/*
 * Runs the three TSucursal jobs once against the database named by WELVAVEX_CONEXION or a local
 * default, and prints each result. The company and branch arguments are first copied into Cols as
 * the key for ListKey, then the whole ParamFilter goes to Listar, and Next_Identity needs neither.
 * A failed job prints MsgError instead of data, and the program goes on to the next job.
 */
using System;
using WELVAVEX.AccesoDatos;
using WELVAVEX.AccesoTablas;
using WELVAVEX.Operacion;

namespace WELVAVEX.Ejemplo
{
    /// <summary>
    /// Runs TSucursal's three jobs: dotnet run --project example -- EMPRESA SUCURSAL CADENA (0 = no filter).
    /// </summary>
    public static class TPrograma
    {
        public static void Main(string[] pArgs)
        {
            string V_Conexion = Environment.GetEnvironmentVariable("WELVAVEX_CONEXION")
                ?? "Server=localhost;Database=welvavex;User ID=welvavex;Password=welvavex";
            TSucursal V_Sucursal = new TSucursal(new Acceso_Generico(V_Conexion));
            // Each of the three arguments must be present and parse as an int, or Main throws
            // before any job runs.
            ParamFilter V_Filtro = new ParamFilter { Empresa = int.Parse(pArgs[0]), Sucursal = int.Parse(pArgs[1]), Cadena = int.Parse(pArgs[2]) };

            // The casts to short keep only the low 16 bits, so 70000 becomes 4464.
            V_Sucursal.Cols.Emp_Id = (short)V_Filtro.Empresa;
            V_Sucursal.Cols.Suc_Id = (short)V_Filtro.Sucursal;
            if (V_Sucursal.ListKey())
            {
                TRegSucursal V_Cols = V_Sucursal.Cols;
                Console.WriteLine($"ListKey: {V_Cols.Emp_Id} {V_Cols.Suc_Id} {V_Cols.Cadena_Id} {V_Cols.Suc_Nombre}, {V_Cols.Suc_Direccion}, {V_Cols.Suc_Fec_Apertura:yyyy-MM-dd}");
            }
            else
            {
                Console.WriteLine("ListKey: false " + V_Sucursal.MsgError);
            }

            // A false result covers both a failed query and an empty result; the tests expect the
            // message "No hay datos por mostrar" for the empty case.
            if (V_Sucursal.Listar(V_Filtro))
            {
                foreach (TRegSucursal V_Cols in V_Sucursal.ColsList)
                {
                    Console.WriteLine($"Listar: {V_Cols.Emp_Id} {V_Cols.Suc_Id} {V_Cols.Cadena_Id} {V_Cols.Suc_Nombre}");
                }
            }
            else
            {
                Console.WriteLine("Listar: " + V_Sucursal.MsgError);
            }

            int V_Numero = V_Sucursal.Next_Identity();
            // -1 is the failure value, so MsgError is printed only then.
            Console.WriteLine("Next_Identity: " + V_Numero + (V_Numero == -1 ? " " + V_Sucursal.MsgError : ""));
        }
    }
}
