using System;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class FiltroTabelasLinhas
    {
        /// <summary>Codigo do regristro inserido pelo trigger</summary>
        public int Codigo { get; set; }

        /// <summary>Identificador da linha</summary>
        public string IdentificadorLinha { get; set; }

        /// <summary>Descrição da linha</summary>
        public string DescricaoLinha { get; set; }

        /// <summary>Identificador da tabela</summary>
        public string IdentificadorTabela { get; set; }
    }
}
