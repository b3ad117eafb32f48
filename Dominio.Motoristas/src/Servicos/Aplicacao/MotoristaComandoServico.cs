/*
 * Client-side command gateway for the convocation board. Each method copies the needed values from
 * its arguments into a command object. It then posts that command through the injected
 * IClienteGenerico to a route under "QuadroConvocacoes/Comando/" and returns the RespostaComando
 * from the reply. No state is kept beyond the client, and no input is checked in this class.
 */
using System.Collections.Generic;
using Dominio.Motoristas.Contratos.Aplicacao;
using Dominio.Motoristas.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Dominio.Motoristas.ObjetoValor;
using Dominio.Comum.ObjetoValor;
using Contexto.Motoristas.Entidades;

namespace Dominio.Motoristas.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class MotoristaComandoServico : IMotoristaComandoServico
    {
        /// <summary>
        /// Shared by all methods; this class never disposes it.
        /// </summary>
        private readonly IClienteGenerico _client;

        public MotoristaComandoServico(IClienteGenerico client)
        {
            _client = client;
        }

        public RespostaComando SalvarEdicaoConvocacao(ConvocacaoMotoristaOV convocacao, int codigoUsuario)
        {
            // Only the code and the three call dates are sent; other convocation fields are not.
            // The user code is the first constructor argument.
            var comando = new EditarConvocacaoMotoristaComando(codigoUsuario, convocacao.Codigo, convocacao.DataPrimeiraChamada, convocacao.DataSegundaChamada, convocacao.DataTerceiraChamada);
            return _client.PostObject<RespostaComando, EditarConvocacaoMotoristaComando>("QuadroConvocacoes/Comando/EditarConvocacaoMotorista", comando);
        }


        public RespostaComando SalvarAlteracaoConfiguracaoConvocacao(ConfiguracaoConvocacao configuracao)
        {
            // Sends the configuration code and company together with the recurrence period, the
            // deadline and both term texts.
            var comando = new EditarConfiguracaoConvocacaoComando(configuracao.Codigo, configuracao.CodigoEmpresa, configuracao.PeriodoReincidencia, configuracao.PrazoVencimentoConvocacao, configuracao.TermoRelatorio, configuracao.TermoConvocacao);
            return _client.PostObject<RespostaComando, EditarConfiguracaoConvocacaoComando>("QuadroConvocacoes/Comando/EditarConfiguracaoConvocacao", comando);
        }

        public RespostaComando FinalizarConvocacao(ConvocacaoMotoristaOV convocacao, int codigoUsuario)
        {
            // Finalization and invalidation send the same six values, user code first; only the
            // command type and route differ.
            var comando = new FinalizarConvocacaoMotoristaComando(codigoUsuario, convocacao.Codigo, convocacao.DataComparecimento, convocacao.Observacao, convocacao.ProvidenciaTomada, convocacao.TempoFechamentoConvocacao);
            return _client.PostObject<RespostaComando, FinalizarConvocacaoMotoristaComando>("QuadroConvocacoes/Comando/FinalizarConvocacaoMotorista", comando);
        }

        public RespostaComando InvalidarConvocacao(ConvocacaoMotoristaOV convocacao, int codigoUsuario)
        {
            var comando = new InvalidarConvocacaoMotoristaComando(codigoUsuario, convocacao.Codigo, convocacao.DataComparecimento, convocacao.Observacao, convocacao.ProvidenciaTomada, convocacao.TempoFechamentoConvocacao);
            return _client.PostObject<RespostaComando, InvalidarConvocacaoMotoristaComando>("QuadroConvocacoes/Comando/InvalidarConvocacaoMotorista", comando);
        }

        public RespostaComando SalvarAlarmesPassiveisConvocacao(int codigoUsuario, IEnumerable<ItemSelecionavel> listaAlarmes)
        {
            // The whole selectable alarm list is sent in one command.
            var comando = new SalvarAlarmesPassiveisConvocacaoComando(codigoUsuario, listaAlarmes);
            return _client.PostObject<RespostaComando, SalvarAlarmesPassiveisConvocacaoComando>("QuadroConvocacoes/Comando/SalvarAlarmesPassiveisConvocacao", comando);
        }

        public RespostaComando ReativarConvocacao(ConvocacaoMotoristaOV convocacao, int codigoUsuario)
        {
            // The argument order differs from the other commands: the convocation code comes
            // before the user code, and the driver's registration is included.
            var comando = new ReativarConvocacaoComando(convocacao.Codigo, codigoUsuario, convocacao.MatriculaMotorista, convocacao.Observacao, convocacao.ProvidenciaTomada);
            return _client.PostObject<RespostaComando, ReativarConvocacaoComando>("QuadroConvocacoes/Comando/ReativarConvocacao", comando);
        }

        public RespostaComando SalvarAnexosConvocacao(IEnumerable<AnexoConvocacao> anexos)
        {
            // All attachments go in a single request, while deletion below takes only the
            // attachment code.
            var comando = new SalvarAnexosConvocacaoComando(anexos);
            return _client.PostObject<RespostaComando, SalvarAnexosConvocacaoComando>("QuadroConvocacoes/Comando/SalvarAnexosConvocacao", comando);
        }

        public RespostaComando DeletaAnexoConvocacao(int codigo)
        {
            var comando = new DeletaAnexoConvocacaoComando(codigo);
            return _client.PostObject<RespostaComando, DeletaAnexoConvocacaoComando>("QuadroConvocacoes/Comando/DeletaAnexoConvocacao", comando);
        }
    }
}
