/*
 * Puts the register operations of DemandaTarefaServicoRestBD behind IDemandaTarefaServicoRest and
 * adds queue publishing to them. Only three methods publish: RegistrarApontamentoTarefa on the
 * task queue, and RegistrarDemandas and RegistrarApontamentoDemandas on the demand queue. Every
 * other member, including the other methods whose names start with Registrar, forwards its
 * arguments and returns the BD result unchanged. One instance owns the BD service and both
 * producers from construction until Dispose. After Dispose the fields are null, so any further
 * call fails with a NullReferenceException.
 */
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
        /// <summary>
        /// The concrete BD service is held rather than the interface. It belongs to this instance
        /// from construction onward and is disposed by this class's Dispose.
        /// </summary>
        private DemandaTarefaServicoRestBD _servicoBD;
        /// <summary>
        /// Carries both demand event types: InserirApontamento with a DemandaEvento payload, and
        /// AtualizarApontamento with a full DemandaApontamento payload.
        /// </summary>
        private Produtor produtorDemanda = null;
        /// <summary>
        /// Used only by RegistrarApontamentoTarefa.
        /// </summary>
        private Produtor produtorTarefa = null;

        /// <summary>
        /// Both producers are created here, so one instance holds a demand queue producer and a
        /// task queue producer for its whole life; disposing releases them with the database
        /// service.
        /// </summary>
        public DemandaTarefaServicoRestEventos(DemandaTarefaServicoRestBD servico)
        {
            _servicoBD = servico;
            // Each producer is bound to its own TipoMQ value, so demand events and task events go
            // to separate queues.
            produtorDemanda = Produtor.CreateInstance(TipoMQ.ACTIVE_MQ_DEMANDAS);
            produtorTarefa = Produtor.CreateInstance(TipoMQ.ACTIVE_MQ_TAREFAS);
        }

        /// <summary>
        /// Publishes the whole saved TarefaApontamento as JSON, taken from retorno.Resposta, with
        /// event type InserirTarefa.
        /// </summary>
        public RespostaComandoGenerico<TarefaApontamento> RegistrarApontamentoTarefa(ApontamentoTarefa tarefa)
        {
            // The save always runs first, and the event is built from what the BD service
            // returned, not from the incoming tarefa.
            var retorno = _servicoBD.RegistrarApontamentoTarefa(tarefa);

            // A null result or a failed save publishes nothing, so consumers never see events for
            // records that were not stored. The result is returned to the caller either way.
            if ((retorno != null) && (retorno.IsSucesso))
                produtorTarefa.SendMessageFuncao(retorno.Resposta.ToJson(), TipoEventoTarefa.InserirTarefa);

            // The message is sent before this return. An exception thrown by SendMessageFuncao
            // therefore reaches the caller instead of the successful result, even though the save
            // call had already returned.
            return retorno;
        }

        /// <summary>
        /// All five arguments go to the BD service unchanged. No field of the incoming
        /// ResumoDemanda goes into the event; only values from the saved Demanda do.
        /// </summary>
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

            // The caller gets the full saved Demanda, while the queue gets only the two codes.
            return retorno;
        }

        /// <summary>
        /// Publishes the whole saved DemandaApontamento on the demand queue. Because that queue
        /// also carries DemandaEvento payloads, consumers must use the event type to know which
        /// JSON shape they are reading.
        /// </summary>
        public RespostaComandoGenerico<DemandaApontamento> RegistrarApontamentoDemandas(ApontamentoDemanda apontamentoDemanda)
        {
            var retorno = _servicoBD.RegistrarApontamentoDemandas(apontamentoDemanda);

            // Same guard as the other register methods: a null result or IsSucesso false sends
            // nothing.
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
            // The BD service is released first, then the demand producer, then the task producer.
            // Each is checked for null on its own, so a producer is still disposed after the
            // service field is already null.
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

        /// <summary>
        /// Address updates publish no event, so queue consumers are not told when a note's address
        /// changes.
        /// </summary>
        public IRespostaComando AtualizarEnderecoDemandaApontamento(int codigoApontamento, int codigoDemanda, string endereco)
        {
            return _servicoBD.AtualizarEnderecoDemandaApontamento(codigoApontamento, codigoDemanda, endereco);
        }

        /// <summary>
        /// Photo address update for a demand note, forwarded without an event.
        /// </summary>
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

        /// <summary>
        /// The list is passed as is. Null or empty lists are handled, or not, by the BD service
        /// alone.
        /// </summary>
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

        #region Consultas e comandos sem eventos

        /// <summary>
        /// Everything in this region forwards with no event and no extra logic. The result,
        /// including null or an empty collection, is whatever DemandaTarefaServicoRestBD returns.
        /// </summary>
        public DadosApoio CarregarDadosDeApoio(int codigoEmpresa, int codigoUsuario)
        {
            return _servicoBD.CarregarDadosDeApoio(codigoEmpresa, codigoUsuario);
        }

        /// <summary>
        /// Here ifModifiedSince is a non-nullable DateTime, while the list-based modification
        /// queries below take DateTime? and pass null through.
        /// </summary>
        public DateTime? CarregarUltimaSincronizacao(int codigoUsuario, TiposInformacoesModificadas tipoInformacaoModificada, DateTime ifModifiedSince)
        {
            return _servicoBD.CarregarUltimaSincronizacao(codigoUsuario, tipoInformacaoModificada, ifModifiedSince);
        }

        public Usuario CarregarUsuarioLogin(string usuario)
        {
            return _servicoBD.CarregarUsuarioLogin(usuario);
        }

        public Usuario CarregarUsuarioCodigo(int codigoUsuario)
        {
            return _servicoBD.CarregarUsuarioCodigo(codigoUsuario);
        }

        public string GerarMd5UsuarioLogin(string usuario, string idDispositivo, string senha)
        {
            return _servicoBD.GerarMd5UsuarioLogin(usuario, idDispositivo, senha);
        }

        /// <summary>
        /// The session is registered without publishing; the BD service's bool result is returned
        /// directly.
        /// </summary>
        public bool RegistrarSessao(RegistrarFiscolAppSessaoComando comando)
        {
            return _servicoBD.RegistrarSessao(comando);
        }

        public string CarregarGuidDemanda(long id)
        {
            return _servicoBD.CarregarGuidDemanda(id);
        }

        public string CarregarGuidTarefa(long id)
        {
            return _servicoBD.CarregarGuidTarefa(id);
        }

        /// <summary>
        /// The method returns nothing, so a caller cannot tell from this layer whether the version
        /// was stored.
        /// </summary>
        public void RegistrarVersaoAppParaSessao(AtualizarVersaoFiscolAppSessaoComando comando)
        {
            _servicoBD.RegistrarVersaoAppParaSessao(comando);
        }

        public FiscolAppSessao CarregarSessaoPorToken(string token)
        {
            return _servicoBD.CarregarSessaoPorToken(token);
        }

        /// <summary>
        /// A null ifModifiedSince reaches the BD service unchanged; how it filters is decided
        /// there.
        /// </summary>
        public IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorUsuario(TiposInformacoesModificadas tipoInformacaoModificada, int codigoUsuario, DateTime? ifModifiedSince)
        {
            return _servicoBD.CarregarUltimasModificacoesPorUsuario(tipoInformacaoModificada, codigoUsuario, ifModifiedSince);
        }

        public IEnumerable<Demanda> CarregarDemandas(List<int> codigos)
        {
            return _servicoBD.CarregarDemandas(codigos);
        }

        /// <summary>
        /// Removing last-modified records publishes nothing. Consumers of the queues see only the
        /// three register events.
        /// </summary>
        public RespostaComando RemoverUltimasModificacoesPorUsuarioData(RemoverLastModifiedUsuarioComando comando)
        {
            return _servicoBD.RemoverUltimasModificacoesPorUsuarioData(comando);
        }

        public IEnumerable<FiscolAppLastModified> CarregarListaUltimasModificacoesPorUsuario(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince)
        {
            return _servicoBD.CarregarListaUltimasModificacoesPorUsuario(tiposInformacoesModificadas, codigoUsuario, ifModifiedSince);
        }

        public RespostaComando RegistrarStatusDispositivo(RegistrarFiscolAppStatusComando comando)
        {
            return _servicoBD.RegistrarStatusDispositivo(comando);
        }

        public IEnumerable<Tarefa> CarregarTarefas(List<int> codigosTarefas)
        {
            return _servicoBD.CarregarTarefas(codigosTarefas);
        }

        public DemandaMobile CarregarDemanda(long id)
        {
            return _servicoBD.CarregarDemanda(id);
        }

        public TarefaMobile CarregarTarefa(long id)
        {
            return _servicoBD.CarregarTarefa(id);
        }

        public string GerarTokenSessao(string usuario, string idDispositivo)
        {
            return _servicoBD.GerarTokenSessao(usuario, idDispositivo);
        }

        /// <summary>
        /// The demand-scoped query takes a long demand code, while CarregarColaboradoresDemanda
        /// below takes an int.
        /// </summary>
        public IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoDemanda(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince, long codigoDemanda)
        {
            return _servicoBD.CarregarUltimasModificacoesPorCodigoDemanda(tiposInformacoesModificadas, codigoUsuario, ifModifiedSince, codigoDemanda);
        }

        public RespostaComando RemoverUltimasModificacoesPorUsuarioDataDemanda(RemoverLastModifiedDemandaComando comando)
        {
            return _servicoBD.RemoverUltimasModificacoesPorUsuarioDataDemanda(comando);
        }

        public IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoTarefa(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince, long codigoTarefa)
        {
            return _servicoBD.CarregarUltimasModificacoesPorCodigoTarefa(tiposInformacoesModificadas, codigoUsuario, ifModifiedSince, codigoTarefa);
        }

        public RespostaComando RemoverUltimasModificacoesPorUsuarioDataTarefa(RemoverLastModifiedTarefaComando comando)
        {
            return _servicoBD.RemoverUltimasModificacoesPorUsuarioDataTarefa(comando);
        }

        public IEnumerable<Demanda> CarregarDemandasAtivasParaFiscal(int codigoUsuario)
        {
            return _servicoBD.CarregarDemandasAtivasParaFiscal(codigoUsuario);
        }

        public IEnumerable<Tarefa> CarregarTarefasAtivasParaFiscal(int codigoUsuario)
        {
            return _servicoBD.CarregarTarefasAtivasParaFiscal(codigoUsuario);
        }

        /// <summary>
        /// The qtde argument is forwarded unchanged. This wrapper applies no limit or check of its
        /// own.
        /// </summary>
        public List<DemandaApontamento> CarregarApontamentosDemandasSemEndereco(int qtde)
        {
            return _servicoBD.CarregarApontamentosDemandasSemEndereco(qtde);
        }

        public List<DemandaApontamentoFoto> CarregarApontamentosDemandasFotosSemEndereco(int qtde)
        {
            return _servicoBD.CarregarApontamentosDemandasFotosSemEndereco(qtde);
        }

        public List<TarefaApontamento> CarregarApontamentosTarefasSemEndereco(int qtde)
        {
            return _servicoBD.CarregarApontamentosTarefasSemEndereco(qtde);
        }

        public List<TarefaApontamentoFoto> CarregarApontamentosTarefasFotosSemEndereco(int qtde)
        {
            return _servicoBD.CarregarApontamentosTarefasFotosSemEndereco(qtde);
        }

        public DadosApoioV2 CarregarDadosDeApoioV2(int codigoEmpresa, int codigoUsuario)
        {
            return _servicoBD.CarregarDadosDeApoioV2(codigoEmpresa, codigoUsuario);
        }

        public IEnumerable<DemandaColaborador> CarregarColaboradoresDemanda(int codigoDemanda)
        {
            return _servicoBD.CarregarColaboradoresDemanda(codigoDemanda);
        }

        /// <summary>
        /// Unlike RegistrarDemandas, this register call publishes nothing, even when the
        /// collaborator is saved with success.
        /// </summary>
        public RespostaComandoGenerico<DemandaColaborador> RegistrarColaboradorDemanda(ColaboradoresDemanda demandaColaborador, string nomeColaborador, int codigoEmpresa)
        {
            return _servicoBD.RegistrarColaboradorDemanda(demandaColaborador, nomeColaborador, codigoEmpresa);
        }

        public IEnumerable<TarefaColaborador> CarregarColaboradoresTarefa(int codigoTarefa)
        {
            return _servicoBD.CarregarColaboradoresTarefa(codigoTarefa);
        }

        /// <summary>
        /// The task collaborator registration also forwards with no event, just like the demand
        /// version above.
        /// </summary>
        public RespostaComandoGenerico<TarefaColaborador> RegistrarColaboradorTarefa(ColaboradoresTarefa tarefaColaborador, string nomeColaborador, int codigoEmpresa)
        {
            return _servicoBD.RegistrarColaboradorTarefa(tarefaColaborador, nomeColaborador, codigoEmpresa);
        }

        /// <summary>
        /// The return type is written with its full namespace, TabelasDinamicas, so the signature
        /// names that specific Medidas type.
        /// </summary>
        public IEnumerable<Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.Medidas> CarregarMedidasEmCache(int codigoEmpresa)
        {
            return _servicoBD.CarregarMedidasEmCache(codigoEmpresa);
        }

        #endregion
    }
}
