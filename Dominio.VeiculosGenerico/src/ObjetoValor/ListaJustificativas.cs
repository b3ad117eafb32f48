using System.Collections.Generic;
using Contexto.VeiculosGenerico.Entidades;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /// <summary>
    /// Lista de justficativas
    /// </summary>
    public class ListaJustificativas
    {
        /// <summary>
        /// Propriedade que guarda uma lista de justificativas gerais
        /// </summary>
        public List<Justificativas> Justificativas { get; set; }

        /// <summary>
        /// Lista de justificativas referente a invalidação de pendencias
        /// </summary>
        public List<Justificativas> JustificativasInvalidacao { get; set; }
    }
}
