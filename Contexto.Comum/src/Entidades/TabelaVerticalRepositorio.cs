/*
 * Serializable cell of a vertical key/value table, located by CodigoTabela, CodigoCampo and
 * CodigoGrupo. The value is held in ValorInteiro or ValorString.
 */
using System;

namespace Contexto.Comum.Entidades
{
    [Serializable]
    public class TabelaVerticalRepositorio
    {
        public int Codigo { get; set; }
        public int CodigoGrupo { get; set; }
        public string Apagado { get; set; }
        public int? ValorInteiro { get; set; }
        public string ValorString { get; set; }
        public int CodigoCampo { get; set; }
        public int CodigoTabela { get; set; }
    }
}
