/*
 * Holds a Contestacao request for one sector and execution date, with its status, a Pacmans flag,
 * the company and a responsible person. Data and DescricaoContestacao are derived on each read.
 */
using System;
using Contexto.Setores.Tipos;
using Contexto.Setores.Enumeradores;
using Contexto.Setores.Entidades;
using InfraEstrutura;

namespace Dominio.Setores.ObjetoValor
{
    public class NovaContestacao
    {
        public int CodigoSetor { get; set; }
        public DateTime DataExecucao { get; set; }

        /// <summary>
        /// The '-' is a literal, so this text does not vary with the culture's date separator.
        /// </summary>
        public string Data { get { return this.DataExecucao.ToString("yyyy-MM-dd"); } }
        public StatusContestacao StatusContestacao { get; set; }

        public bool Pacmans { get; set; }

        public string DescricaoContestacao { get { return this.StatusContestacao.Descricao(); } }

        public string DescricaoSetor { get; set; }

        public int CodigoEmpresa { get; set; }
        
        public string Responsavel { get; set; }

    }
}
