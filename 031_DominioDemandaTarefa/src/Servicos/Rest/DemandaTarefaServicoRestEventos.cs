using System;
using System.Collections.Generic;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.Contratos.Rest;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.Eventos;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.DemandaTarefa.ObjetoValor.v2;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.DemandaTarefa.Servicos.Rest
{
    /// <summary>
    /// Decorates the database service: each register call saves first, then publishes an event to a
    /// queue only when the save reports success. Address and prospecting calls pass straight
    /// through with no event.
    /// </summary>
    public class DemandaTarefaServicoRestEventos : IDemandaTarefaServicoRest, IDisposable
    {
        private DemandaTarefaServicoRestBD _servicoBD;
        private Produtor produtorDemanda = null;
        private Produtor produtorTarefa = null;

        /// <summary>
        /// Both producers are created here, so one instance holds a demand queue producer and a
        /// task queue producer for its whole life; disposing releases them with the database
        /// service.
        /// </summary>
        public DemandaTarefaServicoRestEventos(DemandaTarefaServicoRestBD servico)
        {
            _servicoBD = servico;
            produtorDemanda = Produtor.CreateInstance(TipoMQ.ACTIVE_MQ_DEMANDAS);
            produtorTarefa = Produtor.CreateInstance(TipoMQ.ACTIVE_MQ_TAREFAS);
        }

        public RespostaComandoGenerico<TarefaApontamento> RegistrarApontamentoTarefa(ApontamentoTarefa tarefa)
        {
            var retorno = _servicoBD.RegistrarApontamentoTarefa(tarefa);

            // A null result or a failed save publishes nothing, so consumers never see events for
            // records that were not stored. The result is returned to the caller either way.
            if ((retorno != null) && (retorno.IsSucesso))
                produtorTarefa.SendMessageFuncao(retorno.Resposta.ToJson(), TipoEventoTarefa.InserirTarefa);

            return retorno;
        }

        public RespostaComandoGenerico<Demanda> RegistrarDemandas(ResumoDemanda demanda, int codigoUsuario, int codigoEmpresa, string nomeFiscal, string emailFiscal)
        {
            var retorno = _servicoBD.RegistrarDemandas(demanda, codigoUsuario, codigoEmpresa, nomeFiscal, emailFiscal);

            if ((retorno != null) && (retorno.IsSucesso))
            {
                // The demand event carries only the code and the neighbourhood code, not the whole
                // record; consumers must load anything else themselves.
                var lDemandaEvento = new DemandaEvento
                {
                    CodigoDemanda = retorno.Resposta.Codigo,
                    CodigoBairro = retorno.Resposta.CodigoBairro
                };
                // A new demand is published with the InserirApontamento event type, not a
                // demand-specific type.
                produtorDemanda.SendMessageFuncao(lDemandaEvento.ToJson(), TipoEventoDemanda.InserirApontamento);
            }

            return retorno;
        }

        public RespostaComandoGenerico<DemandaApontamento> RegistrarApontamentoDemandas(ApontamentoDemanda apontamentoDemanda)
        {
            var retorno = _servicoBD.RegistrarApontamentoDemandas(apontamentoDemanda);

            if ((retorno != null) && (retorno.IsSucesso))
                produtorDemanda.SendMessageFuncao(retorno.Resposta.ToJson(), TipoEventoDemanda.AtualizarApontamento);

            return retorno;
        }

        /// <summary>
        /// Each member is disposed once and then set to null, so calling Dispose again does
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (_servicoBD != null)
            {
                _servicoBD.Dispose();
                _servicoBD = null;
            }

            if (produtorDemanda != null)
            {
                produtorDemanda.Dispose();
                produtorDemanda = null;
            }

            if (produtorTarefa != null)
            {
                produtorTarefa.Dispose();
                produtorTarefa = null;
            }
        }

        public IRespostaComando AtualizarEnderecoDemandaApontamento(int codigoApontamento, int codigoDemanda, string endereco)
        {
            return _servicoBD.AtualizarEnderecoDemandaApontamento(codigoApontamento, codigoDemanda, endereco);
        }

        public IRespostaComando AtualizarEnderecoDemandaApontamentoFoto(int codigoDemandaFoto, string endereco)
        {
            return _servicoBD.AtualizarEnderecoDemandaApontamentoFoto(codigoDemandaFoto, endereco);
        }

        public IRespostaComando AtualizarEnderecoTarefaApontamento(int codigoTarefa, string endereco)
        {
            return _servicoBD.AtualizarEnderecoTarefaApontamento(codigoTarefa, endereco);
        }

        public IRespostaComando AtualizarEnderecoTarefaApontamentoFoto(int codigoTarefaFoto, string endereco)
        {
            return _servicoBD.AtualizarEnderecoTarefaApontamentoFoto(codigoTarefaFoto, endereco);
        }

        public IRespostaComando MarcarEnderecoDemandaApontamentoComoProspectado(List<int> codigosDemanda)
        {
            return _servicoBD.MarcarEnderecoDemandaApontamentoComoProspectado(codigosDemanda);
        }

        public IRespostaComando MarcarEnderecoDemandaApontamentoFotoComoProspectado(List<int> codigosDemandaFoto)
        {
            return _servicoBD.MarcarEnderecoDemandaApontamentoFotoComoProspectado(codigosDemandaFoto);
        }

        public IRespostaComando MarcarEnderecoTarefaApontamentoComoProspectado(List<int> codigosTarefa)
        {
            return _servicoBD.MarcarEnderecoTarefaApontamentoComoProspectado(codigosTarefa);
        }

        public IRespostaComando MarcarEnderecoTarefaApontamentoFotoComoProspectado(List<int> codigosTarefaFoto)
        {
            return _servicoBD.MarcarEnderecoTarefaApontamentoFotoComoProspectado(codigosTarefaFoto);
        }
    }
}
