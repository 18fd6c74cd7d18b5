namespace WELVAVEX.AccesoTablas
{
    /// <summary>
    /// Filters of a listing; a value of 0 or less leaves that filter out.
    /// </summary>
    public class ParamFilter
    {
        public int Empresa { get; set; }
        public int Sucursal { get; set; }
        public int Cadena { get; set; }
    }
}
