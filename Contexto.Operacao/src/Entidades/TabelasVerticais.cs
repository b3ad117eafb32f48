using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class TabelasVerticais
    {
        /// <summary>
        /// Has no Codigo field; only group, table and description are carried.
        /// </summary>
        public int CodigoGrupo { get; set; }
        public int CodigoTabela { get; set; }
        public string Descricao { get; set; }
    }
}
