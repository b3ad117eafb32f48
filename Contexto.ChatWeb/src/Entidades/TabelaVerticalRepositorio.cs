/*
 * Serializable row holding one value, as a nullable ValorInteiro or a ValorString, identified by
 * CodigoTabela, CodigoCampo and CodigoGrupo, with Apagado kept as a string.
 */
using System;

namespace Contexto.ChatWeb.Entidades
{
    [Serializable]
    public class TabelaVerticalRepositorio
    {
        #region Propriedades
        
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public string Apagado { get; set; }
        public int? ValorInteiro { get; set; }
        public string ValorString { get; set; }
        public int CodigoCampo { get; set; }
        public int CodigoTabela { get; set; }

		#endregion Propriedades
    }
}
