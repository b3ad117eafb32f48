using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class ServicoEventos
    {
        public int Codigo { get; set; }
        public int CodigoCampo { get; set; }
        public int CodigoCampoServico { get; set; }
        /// <summary>
        /// Linha and Servico are plain strings, not navigations to other entities.
        /// </summary>
        public string Linha { get; set; }
        public string Servico { get; set; }
        public string Descricao { get; set; }
    }
}
