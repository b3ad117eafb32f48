/*
 * Carries the data for editing an existing contestation: the stretches, the contestation code, the
 * user and company, an observation, a list of files, an optional justification code and date, and
 * the AcaoContestar flag. The constructor copies each argument as given, so null lists stay null.
 */
using Dominio.Setores.ObjetoValor;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;

namespace Dominio.Setores.Especificacao.Comandos
{
    /// <summary>
    /// Comando que será utilizado para editar uma contestação existente
    /// </summary>
    public class EditarContestacaoComando : Comando
    {
        public List<TrechoContestacao> Trechos { get; set; }
        public int CodigoContestacao { get; set; }
        public int CodigoUsuario { get; set; }
        public String Observacao { get; set; }
        public int CodigoEmpresa { get; set; }
        public List<String> Files { get; set; }
        public int? Justificativa { get; set; }
        /// <summary>
        /// Data and Justificativa are nullable, so callers may leave them unset.
        /// </summary>
        public DateTime? Data { get; set; }
        public Boolean AcaoContestar { get; set; }

        public EditarContestacaoComando(List<TrechoContestacao> trechos, int codigoContestacao, String observacao, int codigoUsuario, int codigoEmpresa, Boolean acaoContestar, List<String> files, DateTime? data, int? justificativa)
        {
            Trechos = trechos;            
            CodigoContestacao = codigoContestacao;
            CodigoUsuario = codigoUsuario;
            CodigoEmpresa = codigoEmpresa;
            Observacao = observacao;            
            AcaoContestar = acaoContestar;
            Files = files;
            Data = data;
            Justificativa = justificativa;
        }
    }
}
