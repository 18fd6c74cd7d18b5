/*
 * Holds one Sucursal row as plain settable properties. TSucursal fills Cols with the row that
 * ListKey finds and ColsList with one instance per row that Listar returns, and callers read them
 * from there.
 */
using System;

namespace WELVAVEX.AccesoTablas
{
    /// <summary>
    /// One row of the Sucursal table, each property of the type that TSucursal.Record_Col reads.
    /// </summary>
    public class TRegSucursal
    {
        /// <summary>
        /// Emp_Id and Suc_Id together are the key that callers set on Cols before ListKey. Suc_Id 1
        /// exists under both company 1 and company 2, so Suc_Id alone does not pick a row.
        /// </summary>
        public Int16 Emp_Id { get; set; }
        public Int16 Suc_Id { get; set; }
        public Int16 Cadena_Id { get; set; }
        public Int16 Calendario_Id { get; set; }
        public Int16 Zona_Id { get; set; }
        public Int16 Nivel1_id { get; set; }
        public Int16 Nivel2_id { get; set; }
        public Int16 Nivel3_id { get; set; }
        /// <summary>
        /// String properties start as null, and the tests expect Suc_Regimen_Fax of branch 1 of
        /// company 1 to stay null after ListKey.
        /// </summary>
        public string Suc_Nombre { get; set; }
        public string Suc_Direccion { get; set; }
        public string Suc_Email { get; set; }
        public string Suc_Fax { get; set; }
        public string Suc_Telefono { get; set; }
        /// <summary>
        /// Being decimal keeps stored values exact, so the tests can compare Suc_Porcentaje_A with
        /// 10.50m.
        /// </summary>
        public decimal Suc_Porcentaje_A { get; set; }
        public decimal Suc_Porcentaje_B { get; set; }
        public decimal Suc_Porcentaje_C { get; set; }
        public bool Suc_Cedi { get; set; }
        public string Suc_administrador { get; set; }
        /// <summary>
        /// The tests compare 850.5 exactly, which a double holds without rounding.
        /// </summary>
        public double Suc_Mts2 { get; set; }
        public double Suc_Cantidad_Personal { get; set; }
        public Int16 Suc_Tipo { get; set; }
        public Int32 Suc_Proforma { get; set; }
        public Int32 Suc_Preventa { get; set; }
        /// <summary>
        /// DateTime properties hold DateTime.MinValue until filled, and Suc_Fec_Apertura keeps the
        /// time of day, such as 08:00.
        /// </summary>
        public DateTime Suc_Fec_Apertura { get; set; }
        public DateTime Suc_Fec_Actualizacion { get; set; }
        public string Suc_Regimen_Nombre { get; set; }
        public string Suc_Regimen_Telefono { get; set; }
        public string Suc_Regimen_Fax { get; set; }
        public string Suc_Regimen_email { get; set; }
        public string Suc_Regimen_Cedula_Juridica { get; set; }
        public string Suc_Regimen_Razon_Social { get; set; }
        public string Suc_Regimen_Direccion { get; set; }
        public Int32 Suc_Credito { get; set; }
        public Int32 Suc_Garantia { get; set; }
        public Int32 Suc_Apartado { get; set; }
        public Int32 Suc_Anulacion { get; set; }
        public DateTime Suc_Fecha_Devengado { get; set; }
        public string Suc_GLN { get; set; }
        public Int16 TipoSucursal_Id { get; set; }
    }
}
