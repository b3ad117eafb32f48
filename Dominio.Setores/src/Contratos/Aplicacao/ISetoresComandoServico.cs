/*
 * Declares the application-level command service for the sectors domain. It covers treating and
 * editing alarms, locking and unlocking alarms, and saving, answering, editing, finalizing,
 * reopening and approving contestations. It also covers occurrences, justifications, company
 * settings, sector reprocessing, RD homologation and pacman edits. Callers pass plain parameters
 * and get back a RespostaComando, a generic string response for reprocessing, or a bool for the
 * lock operations; implementations are disposable.
 */
using Dominio.Setores.Especificacao.Comandos;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;
using InfraEstrutura;
using InfraEstrutura.Geral.CQRS.Comando;
using System;
using System.Collections.Generic;
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;

namespace Dominio.Setores.Contratos.Aplicacao
{
    public interface ISetoresComandoServico : IDisposable
    {
        /// <summary>
        /// Both alarm operations take the same arguments: the alarm codes to change, the new
        /// status, an optional justification code, a note and the acting user.
        /// </summary>
        RespostaComando TratarAlarmes(List<int> codigosAlarmes, string status, int? codigoJustificativa, string observacao, int codigoUsuario);
        RespostaComando EditarAlarmes(List<int> codigosAlarmes, string status, int? codigoJustificativa, string observacao, int codigoUsuario);
        /// <summary>
        /// Lock operations report success as a bool rather than a RespostaComando. The per-user
        /// variants identify the holder by connection id, with or without a list of alarm codes
        /// that limits the change.
        /// </summary>
        bool RemoverTravaAlarme(int codigoAlarme);
        bool RemoverTravaAlarmesUsuario(string connectionId);
        bool RemoverTravaAlarmesUsuario(string connectionId, List<int> codigosAlarmes);
        bool TravarAlarme(int codigoAlarme);
        bool TravarAlarmesUsuario(string connectionId, List<int> codigosAlarmes);
        /// <summary>
        /// When status is omitted, the contestation is saved as StatusContestacao.Contestado.
        /// </summary>
        RespostaComando SalvarContestacao(List<Pacman> trechos, int codigoSetor, DateTime dataColeta, string observacao, int codigoUsuario, int codigoEmpresa, bool pacmans, StatusContestacao status = StatusContestacao.Contestado);
        RespostaComando ResponderContestacao(List<TrechoContestacao> trechos, string observacao, int codigoUsuario, int codigoEmpresa, int codigoContestacao, List<string> files, int justificativa, DateTime data);
        RespostaComando SalvarArquivoContestacao(int codigoHistoricoContestacao, List<string> files, DateTime data);
        /// <summary>
        /// Here data is nullable and justificativa optional, while ResponderContestacao requires
        /// both.
        /// </summary>
        RespostaComando EditarContestacao(List<TrechoContestacao> trechos, int codigoContestacao, string observacao, int codigoUsuario, int codigoEmpresa, bool acaoContestar, List<string> files, DateTime? data, int? justificativa = null);
        RespostaComando FinalizarContestacao(int codigoContestacao, int codigoEmpresa, StatusContestacao status, int codigoUsuario, string observacao);
        RespostaComando SalvarOcorrencia(int codigoAlarme, string titulo, string observacao, DateTime dataOcorrencia, int codigoSetor, int codigoSetorCumprimento, IEnumerable<Pacman> justificativasTrechos);
        RespostaComando SalvarJustificativa(ContestacaoJustificativa justificativa, int codigoUsuario);
        RespostaComandoGenerico<string> ReprocessarSetores(ReprocessarSetorComando reprocessamentoComando);
        RespostaComando ExcluirJustificativa(int codigoJustificativa, int codigoUsuario);
        RespostaComando SalvarEmpresaConfiguracao(EmpresaConfiguracao empresaConfiguracao);
        RespostaComando SalvarArquivoJustificativa(int codigoJustificativa, List<string> files, DateTime data);
        RespostaComando ReabrirContestacao(int codigoContestacao, int codigoEmpresa, int codigoUsuario);
        RespostaComando HomologarRD(int codigoSetorRealizado);
        RespostaComando AprovarContestacaoSetores(DateTime dataColeta, List<int> setores, int codigoEmpresa, int codigoUsuario);
        RespostaComando SalvarEdicaoPacmans(ReprocessamentoPacmans reprocessamentoPacmans);
    }
}
