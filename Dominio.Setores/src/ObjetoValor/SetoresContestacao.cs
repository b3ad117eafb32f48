/*
 * Summarizes a sector's Contestacao state on a date with a count, exposing the status text via
 * Descricao.
 */
using System;
using Contexto.Setores.Tipos;
using InfraEstrutura;

namespace Dominio.Setores.ObjetoValor
{
    public class SetoresContestacao
    {
        public int Codigo { get; set; }

        public DateTime Data { get; set; }

        public string Descricao { get; set; }

        public StatusContestacao StatusContestacao { get; set; }

        /// <summary>
        /// Recomputed through the Descricao extension on each read.
        /// </summary>
        public string DescricaoContestacao { get { return this.StatusContestacao.Descricao(); } }

        public int Quantidade { get; set; }
    }
}
