/*
 * Carries a company's contestation settings to be saved: the record and company codes, the
 * contestation kind, and flags for recontesting, real-time contesting and showing percentages. It
 * also holds a closing time as a TimeSpan, per-reference-type entries and QueimaPlanejamento. The
 * constructor copies every argument without checks.
 */
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;

namespace Dominio.Setores.Especificacao.Comandos
{
    public class SalvarEmpresaConfiguracaoComando : Comando
    {
        public int Codigo { get; set; }
        public int CodigoEmpresa { get; set; }
        public TipoContestacaoSetor TipoContestacaoSetor { get; set; }
        public Boolean PermitirRecontestar { get; set; }
        public Boolean ContestarTempoReal { get; set; }
        /// <summary>
        /// The list is stored as passed, not copied, so changes the caller makes later show
        /// through.
        /// </summary>
        public List<EmpresaConfigTipoReferencia> EmpresasConfigTiposReferencias { get; set; }
        public Boolean ExibirPercentual { get; set; }
        public TimeSpan HorarioEncerramento { get; set; }

        public Boolean QueimaPlanejamento { get; set; }

        public SalvarEmpresaConfiguracaoComando(int codigo, int codigoEmpresa, TipoContestacaoSetor tipoContestacaoSetor,
                                                Boolean permitirRecontestar, Boolean contestarTempoReal, Boolean exibirPercentual, TimeSpan horarioEncerramento,
                                                List<EmpresaConfigTipoReferencia> empresasConfigTiposReferencias, Boolean queimaPorSequencia)
        {
            this.TipoContestacaoSetor = tipoContestacaoSetor;
            this.CodigoEmpresa = codigoEmpresa;
            this.Codigo = codigo;
            this.PermitirRecontestar = permitirRecontestar;
            this.ContestarTempoReal = contestarTempoReal;
            EmpresasConfigTiposReferencias = empresasConfigTiposReferencias;
            ExibirPercentual = exibirPercentual;
            HorarioEncerramento = horarioEncerramento;
            // QueimaPlanejamento takes the constructor argument queimaPorSequencia.
            QueimaPlanejamento = queimaPorSequencia;
        }
    }
}
