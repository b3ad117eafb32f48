using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class Projeto
    {
        /// <summary>
        /// Line, table and journey are kept as identifier strings, not foreign codes. CodigoEmpresa
        /// is required and DataHoraCriacao may be null.
        /// </summary>
        public int Codigo { get; set; }
        public string IdentificadorLinha { get; set; }
        public string IdentificadorTabela { get; set; }
        public string IdentificadorJornada { get; set; }
        public string Apagado { get; set; }
        public string Atualizado { get; set; }
        public DateTime? DataHoraCriacao { get; set; }
        public int CodigoEmpresa { get; set; }

        public virtual ICollection<ProjetoLinha> ProjetosLinhas { get; set; }
        public virtual ICollection<ProjetoTerminal> ProjetosTerminais { get; set; }
    }
}
