using System;
using System.IO;

namespace WELVAVEX.Mensajes
{
    public static class Metodos
    {
        /// <summary>
        /// Appends one dated line, naming the object's class, the method and the message, to
        /// Mensajes.log beside the program.
        /// </summary>
        public static void Save_Msg(object pObjeto, string pMensaje, string pMetodo)
        {
            string V_Linea = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + pObjeto.GetType().Name + "."
                + pMetodo + ": " + pMensaje + Environment.NewLine;
            File.AppendAllText(Path.Combine(AppContext.BaseDirectory, "Mensajes.log"), V_Linea);
        }
    }
}
