/*
 * Records audit entries for driver convocations. Each specialised method flattens the fields of a
 * command, or of an alarm type, into labelled text. It prefixes that text with an upper-case
 * action label and hands it to GerarLog. GerarLog wraps the text in a LogConvocacao row stamped
 * with the local time and adds it through the injected entity command service. A failure while
 * adding is written to Logger and swallowed, so the calling operation never sees it. Dispose
 * releases the command service and clears the field, so it should be the last call on an instance.
 */
using System;
using Contexto.Motoristas.DB;
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.Enumeradores;
using Dominio.Motoristas.Especificacao;
using Dominio.Motoristas.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Dominio.DTO;

namespace Dominio.Motoristas.Log
{
    /// <summary>
    /// Serviço de geração de log das convocações
    /// </summary>
    [ActiveClassUnityDados]
    public class LogMotorista : ILogMotorista
    {
        /// <summary>
        /// Owned by this instance: Dispose disposes it and then sets the field to null.
        /// </summary>
        private IComandoEntidadesDominioServico<ContextoMotoristas> _comandoEntidadesServico;

        public LogMotorista(IComandoEntidadesDominioServico<ContextoMotoristas> comandoEntidadesServico)
        {
            _comandoEntidadesServico = comandoEntidadesServico;
        }

        /// <summary>
        /// The single point where every log variant is persisted. Both codes are nullable so that
        /// alarm changes, which belong to no convocation, can be logged with a null
        /// CodigoConvocacao. The activity enum is stored as its int value.
        /// </summary>
        public void GerarLog(int? codigoConvocacao, int? codigoUsuario, TipoAtividadeOperador tipoAtividade, string log)
        {
            try
            {
                var logConvocacao = new LogConvocacao()
                {
                    CodigoConvocacao = codigoConvocacao,
                    CodigoUsuario = codigoUsuario,
                    TipoAtividadeOperador = (int)tipoAtividade,
                    Log = log,
                    Data = DateTime.Now
                };
                _comandoEntidadesServico.Adicionar<LogConvocacao>(logConvocacao);
            }
            catch (Exception ex)
            {
                // Logging must not break the action being logged, so exceptions from building or
                // adding the row stop here.
                Logger.Error(ex);
            }
        }

        public void GerarLogEdicaoConvocacao(EditarConvocacaoMotoristaComando comando)
        {
            // Each missing call date becomes an empty slot, so with only the first date set the
            // text ends in "Data segunda chamada: , Data terceira chamada: ".
            var log = "Data primeira chamada: {0}, Data segunda chamada: {1}, Data terceira chamada: {2}";
            log = string.Format(log, 
                comando.DataPrimeiraChamada.HasValue ? comando.DataPrimeiraChamada.Value.ToString("dd/MM/yyyy") : "",
                comando.DataSegundaChamada.HasValue ? comando.DataSegundaChamada.Value.ToString("dd/MM/yyyy") : "",
                comando.DataTerceiraChamada.HasValue ? comando.DataTerceiraChamada.Value.ToString("dd/MM/yyyy") : "");
            GerarLog(comando.CodigoConvocacao, comando.CodigoUsuario, TipoAtividadeOperador.AlteracaoConvocacao, "ALTERAÇÃO EDIÇÃO CONVOCAÇÃO, FEITA COM SUCESSO, Dados: " + log);
        }

        public void GerarLogFinalizacaoConvocacao(FinalizarConvocacaoMotoristaComando comando)
        {
            // A null Observacao or ProvidenciaTomada is rendered as empty text by string.Format
            // instead of failing.
            var log = "Data comparecimento: {0}, Observação: {1}, Providência tomada: {2}";
            log = string.Format(log, 
                comando.DataComparecimento.HasValue ? comando.DataComparecimento.Value.ToString("dd/MM/yyyy") : "", 
                comando.Observacao,
                comando.ProvidenciaTomada);
            GerarLog(comando.CodigoConvocacao, comando.CodigoUsuario, TipoAtividadeOperador.FinalizacaoConvocacao, "FINALIZAÇÃO CONVOCAÇÃO, FEITA COM SUCESSO, Dados: " + log);
        }

        public void GerarLogInvalidacaoConvocacao(InvalidarConvocacaoMotoristaComando comando)
        {
            var log = "Data comparecimento: {0}, Observação: {1}, Providência tomada: {2}";
            log = string.Format(log,
                comando.DataComparecimento.HasValue ? comando.DataComparecimento.Value.ToString("dd/MM/yyyy") : "",
                comando.Observacao,
                comando.ProvidenciaTomada);
            // Stored under the FinalizacaoConvocacao activity type, as are finalization and
            // reactivation, so only the "INVALIDAÇÃO" prefix of the text tells these entries
            // apart.
            GerarLog(comando.CodigoConvocacao, comando.CodigoUsuario, TipoAtividadeOperador.FinalizacaoConvocacao, "INVALIDAÇÃO CONVOCAÇÃO, FEITA COM SUCESSO, Dados: " + log);
        }

        public void GerarLogAlarmePassiveisConvocacao(TipoAlarmeMotorista tipoAlarme, int codigoUsuario)
        {
            // Only the flag value "T" is reported as SIM, and any other value, null included,
            // reads NÃO. There is no convocation here, so GerarLog receives null for its code.
            var log = "Status do Alarme alterado. Código Alarme Evento: {0}, Descrição: {1}, Passível de Convocação: {2}";
            log = string.Format(log,
                tipoAlarme.CodigoAlarmeEvento,
                tipoAlarme.Descricao,
                tipoAlarme.PermitirConvocacao == "T" ? "SIM" : "NÃO");
                
            GerarLog(null, codigoUsuario, TipoAtividadeOperador.AlteracaoAlarmePassivelConvocacao, "ALTERAÇÃO DE ALARME: " + log);
        }

        public void Dispose()
        {
            if (_comandoEntidadesServico != null)
            {
                ((IDisposable)_comandoEntidadesServico).Dispose();
                // Clearing the field makes a second Dispose call do nothing.
                _comandoEntidadesServico = null;
            }
        }

        public void GerarLogReativacaoConvocacao(ReativarConvocacaoComando comando)
        {
            // The convocation code appears both inside the text and as the row's CodigoConvocacao.
            var log = "Convocação Reativada. Código Convocacao: {0}, Observação: {1}, Providência tomada: {2}";
            log = string.Format(log,
                comando.CodigoConvocacao,
                comando.Observacao,
                comando.ProvidenciaTomada);
            GerarLog(comando.CodigoConvocacao, comando.CodigoUsuario, TipoAtividadeOperador.FinalizacaoConvocacao, "REATIVAÇÃO CONVOCAÇÃO, FEITA COM SUCESSO, Dados: " + log);
        }
    }
}
