/*
 * Serves the mobile REST layer from the database. Reads go through a specification-based entity
 * query service. Writes are wrapped in command objects and sent over a command bus. Raw SQL that
 * lists pointings with no resolved address runs through a Dapper repository. The three
 * collaborators are injected once and shared by the methods, and the supporting-data queries build
 * a short-lived data service over the same two query objects. Dispose releases the entity service
 * and the command bus and nulls them, so any later call that touches them fails with a null
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.DemandaTarefa.ObjetoValor.v2;
using Dominio.DemandaTarefa.Servicos.Dados;
using InfraEstrutura.Utils;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Helper;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.Contratos.Rest;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.DemandaTarefa.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.BarramentoComando.Contratos;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;

namespace Dominio.DemandaTarefa.Servicos.Rest
{
    /// <summary>
    /// Implements IDisposable because it owns the entity query service and the command bus it
    /// receives. A caller that creates it must dispose it, or leave that to the container.
    /// </summary>
    public class DemandaTarefaServicoRestBD : IDemandaTarefaServicoRest, IDisposable
    {
        /// <summary>
        /// Not readonly because Dispose sets it to null after releasing it. The same instance is
        /// passed into each DemandaTarefaConsultaServicoDadosBD built by ConsultaDadosBD.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoDemandaTarefa> _servicoBD;
        /// <summary>
        /// Also nulled by Dispose. Every write in this class, and the removal step in
        /// CarregarUltimaSincronizacao, goes through it.
        /// </summary>
        private IBarramentoComando _barramentoComando;
        /// <summary>
        /// Readonly and not touched by Dispose, so its lifetime is left to whoever supplied it.
        /// Only the raw SQL methods and ConsultaDadosBD use it.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        public DemandaTarefaServicoRestBD(IConsultaEntidadesDominioServico<ContextoDemandaTarefa> servicoBD, IBarramentoComando barramentoComando, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _barramentoComando = barramentoComando;
            _repositoryDapper = repositoryDapper;
        }

        /// <summary>
        /// Carrega a ultima data de sincronização
        /// </summary>
        public DateTime? CarregarUltimaSincronizacao(int codigoUsuario, TiposInformacoesModificadas tipoInformacaoModificada, DateTime ifModifiedSince)
        {
            // The specification filters last-modified records by user, information type and the
            // If-Modified-Since instant sent by the client.
            var specification = RestEspeficicacao.CarregarLastModifiedPorCodigoUsuarioETipo(codigoUsuario, tipoInformacaoModificada, ifModifiedSince);
            // ToList runs the query before the removal command below is sent. The returned maximum
            // therefore reflects the records as they were before removal.
            var entidades = _servicoBD.CarregarPorEspecificacoes(specification).ToList();
            // The removal command uses the same user, type and date as the query, so each call
            // both reads and clears that sync marker. The command's response is ignored.
            _barramentoComando.EnviarComando(new RemoverLastModifiedUsuarioComando
            {
                CodigoUsuario = codigoUsuario,
                DataHora = ifModifiedSince,
                TipoInformacao = tipoInformacaoModificada
            });
            // ToList never yields null, so in practice only the count matters. With no matching
            // records the method returns null and the client gets no last-modified date.
            if (entidades != null && entidades.Count > 0)
            {
                // Returns the newest timestamp among the matches. For example, records at 10:00
                // and 10:05 give 10:05.
                return entidades.Max(x => x.DataHora);
            }
            return null;
        }


        /// <summary>
        /// Caso nao encontre a sessao retorna null sem dar exception
        /// </summary>
        public FiscolAppSessao CarregarSessaoPorToken(string token)
        {
            var specification = RestEspeficicacao.CarregarSessaoPorToken(token);
            // FirstOrDefault returns the first matching session, or null when the token matches
            // nothing.
            return _servicoBD.CarregarPorEspecificacoes(specification).FirstOrDefault();
        }


        /// <summary>
        /// Caso nao encontre o usuario retorna null sem dar exception
        /// </summary>
        public Usuario CarregarUsuarioLogin(string usuario)
        {
            var specification = RestEspeficicacao.CarregarUsuarioPorLogin(usuario);
            // The second argument asks the query service to bring the user's Tipo along with the
            // entity, so callers can read it without another load.
            return _servicoBD.CarregarPorEspecificacoes(specification, e => e.Tipo).FirstOrDefault();
        }

        /// <summary>
        /// Registra nova sessao
        /// </summary>
        public bool RegistrarSessao(RegistrarFiscolAppSessaoComando comando)
        {
            // Only the Sucesso flag is passed on. Any message in the response is discarded here.
            var resposta = _barramentoComando.EnviarComando(comando);
            return resposta.Sucesso;
        }

        public void RegistrarVersaoAppParaSessao(AtualizarVersaoFiscolAppSessaoComando comando)
        {
            // The generic response is discarded, so the caller cannot tell whether the version
            // update succeeded.
            _barramentoComando.EnviarComandoGenerico(comando);
        }

        public RespostaComandoGenerico<Demanda> RegistrarDemandas(ResumoDemanda demanda, int codigoUsuario, int codigoEmpresa, string nomeFiscal, string emailFiscal)
        {
            // The user, company and inspector name and email from the authenticated request are
            // packed into the command together with the demand summary.
            var comando = new SalvarNovaDemandaMobileComando(demanda, codigoUsuario, codigoEmpresa, nomeFiscal, emailFiscal);
            var resposta = _barramentoComando.EnviarComandoGenerico(comando);
            // The `as` cast yields null if the bus returns a response that is not a
            // RespostaComandoGenerico<Demanda>. Callers must check for null as well as for
            // success.
            return resposta as RespostaComandoGenerico<Demanda>;
        }

        public RespostaComandoGenerico<TarefaApontamento> RegistrarApontamentoTarefa(ApontamentoTarefa tarefa)
        {
            var comando = new SalvarApontamentoTarefaComando(tarefa);
            var resposta = _barramentoComando.EnviarComandoGenerico(comando);
            // Same pattern as RegistrarDemandas: null unless the response is a
            // RespostaComandoGenerico<TarefaApontamento>. Exceptions from the bus propagate to the
            // caller.
            return resposta as RespostaComandoGenerico<TarefaApontamento>;
        }

        public IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorUsuario(TiposInformacoesModificadas tipoInformacaoModificada, int codigoUsuario, DateTime? ifModifiedSince)
        {
            // Returned exactly as the query service gives it, without ToList. Enumeration timing
            // is left to that service.
            return _servicoBD.CarregarPorEspecificacoes(RestEspeficicacao.CarregarUltimasModificacoesPorUsuario(tipoInformacaoModificada, codigoUsuario, ifModifiedSince));
        }

        public IEnumerable<Demanda> CarregarDemandas(List<int> codigos)
        {
            var specification = DemandaTarefaEspecificacao.CarregarDemandasPorCodigos(codigos);
            // The lambdas request each demand's pointings and the photos of each pointing together
            // with the demand. The nested Select path reaches the second level of the graph.
            var demandas = _servicoBD.CarregarPorEspecificacoes(specification, d => d.ApontamentoDemandas, d => d.ApontamentoDemandas.Select(f => f.FotoDemandas));
            // ToList materializes the demands with their included pointings before returning.
            return demandas.ToList();
        }
        /// <summary>
        /// Remove o ultimo registro baseado no codigoUsuario, dataUltimaModificacao e Tipo Demanda
        /// </summary>
        public RespostaComando RemoverUltimasModificacoesPorUsuarioData(RemoverLastModifiedUsuarioComando comando)
        {
            // Forwards the caller-built command unchanged. Which records are removed depends on
            // the user, date and type the caller placed in it.
            return _barramentoComando.EnviarComando(comando);
        }

        public IEnumerable<FiscolAppLastModified> CarregarListaUltimasModificacoesPorUsuario(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince)
        {
            // Same filter as CarregarUltimasModificacoesPorUsuario, but it accepts several
            // information types in a single query and materializes the result.
            var specification = RestEspeficicacao.CarregarUltimasModificacoesPorUsuario(tiposInformacoesModificadas, codigoUsuario, ifModifiedSince);
            return _servicoBD.CarregarPorEspecificacoes(specification).ToList();
        }

        public RespostaComando RegistrarStatusDispositivo(RegistrarFiscolAppStatusComando comando)
        {
            // The device status arrives already built as a command. The bus response is returned
            // as is.
            return _barramentoComando.EnviarComando(comando);
        }

        public IEnumerable<Tarefa> CarregarTarefas(List<int> codigosTarefas)
        {
            var specification = DemandaTarefaEspecificacao.CarregarTarefasPorCodigos(codigosTarefas);
            // Loads tasks with their pointings and each pointing's photos, mirroring
            // CarregarDemandas for tasks.
            return _servicoBD.CarregarPorEspecificacoes(specification, t => t.ApontamentoTarefas, t => t.ApontamentoTarefas.Select(f => f.FotoTarefas)).ToList();
        }

        public DemandaMobile CarregarDemanda(long id)
        {
            var specification = DemandaTarefaEspecificacao.CarregarDemandaPorCodigo(id);
            // FirstOrDefault gives null when no demand has this code, and that null is passed
            // straight to the parser.
            var entity = _servicoBD.CarregarPorEspecificacoes(specification, d => d.ApontamentoDemandas, d => d.ApontamentoDemandas.Select(f => f.FotoDemandas)).FirstOrDefault();
            // Converts the loaded entity, with its pointings and photos, into the mobile
            // representation sent to the app.
            return ResumoDemanda.ParseFromDemanda(entity);
        }

        public string CarregarGuidDemanda(long id)
        {
            // The long id is narrowed to int for CarregarPorCodigo. In C#'s default unchecked
            // context, values beyond the int range wrap instead of throwing.
            var entity = _servicoBD.CarregarPorCodigo<Demanda>((int)id);
            // The null-conditional operator returns null, rather than throwing, when no demand has
            // this code.
            return entity?.Guid;
        }

        public TarefaMobile CarregarTarefa(long id)
        {
            var specification = DemandaTarefaEspecificacao.CarregarTarefaPorCodigo(id);
            // Loads the task with its pointings and their photos. FirstOrDefault passes null to
            // the parser when the code does not exist.
            var entity = _servicoBD.CarregarPorEspecificacoes(specification, t => t.ApontamentoTarefas, t => t.ApontamentoTarefas.Select(f => f.FotoTarefas)).FirstOrDefault();
            return ResumoTarefa.ParseFromTarefa(entity);
        }
        public string CarregarGuidTarefa(long id)
        {
            // Same int narrowing as CarregarGuidDemanda. A missing task produces a null Guid
            // through `?.`.
            var entity = _servicoBD.CarregarPorCodigo<Tarefa>((int)id);
            return entity?.Guid;
        }

        public RespostaComando RemoverExclusaoLastModifiedPorCodigoTarefa(RemoverLastModifiedExclusaoTarefaComando comando)
        {
            // Forwards the command that removes the deletion marker kept for a task. The bus
            // response is returned to the caller.
            return _barramentoComando.EnviarComando(comando);
        }

        public RespostaComando RemoverExclusaoLastModifiedPorCodigoDemanda(RemoverLastModifiedExclusaoDemandaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public Usuario CarregarUsuarioCodigo(int codigoUsuario)
        {
            // Loads the user by primary code with no related data. What happens when the code is
            // missing depends on CarregarPorCodigo.
            return _servicoBD.CarregarPorCodigo<Usuario>(codigoUsuario);
        }

        public IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoDemanda(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince, long codigoDemanda)
        {
            // Adds a demand code to the user, type and date filter, so only sync records tied to
            // that one demand are returned. The result is not materialized.
            var specification = RestEspeficicacao.CarregarUltimasModificacoesPorCodigoDemanda(tiposInformacoesModificadas, codigoUsuario, ifModifiedSince, codigoDemanda);
            return _servicoBD.CarregarPorEspecificacoes(specification);
        }
        /// <summary>
        /// Remove o ultimo registro baseado no codigoUsuario, dataUltimaModificacao e Tipo Demanda
        /// </summary>
        public RespostaComando RemoverUltimasModificacoesPorUsuarioDataDemanda(RemoverLastModifiedDemandaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoTarefa(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince, long codigoTarefa)
        {
            // Task counterpart of the demand-scoped query above, filtering by codigoTarefa.
            var specification = RestEspeficicacao.CarregarUltimasModificacoesPorCodigoTarefa(tiposInformacoesModificadas, codigoUsuario, ifModifiedSince, codigoTarefa);
            return _servicoBD.CarregarPorEspecificacoes(specification);
        }

        /// <summary>
        /// Remove o ultimo registro baseado no codigoUsuario, dataUltimaModificacao e Tipo Tarefa
        /// </summary>
        public RespostaComando RemoverUltimasModificacoesPorUsuarioDataTarefa(RemoverLastModifiedTarefaComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public RespostaComandoGenerico<DemandaApontamento> RegistrarApontamentoDemandas(ApontamentoDemanda apontamentoDemanda)
        {
            try
            {
                // Unlike the other Registrar methods, this one is wrapped in try/catch. A failure
                // while building or dispatching the command becomes a failed response instead of
                // an exception.
                var comando = new SalvarNovoApontamentoDemandaMobileComando(apontamentoDemanda);
                var resposta = _barramentoComando.EnviarComandoGenerico(comando);
                // Still returns null if the bus answers with a different response type. Only
                // thrown exceptions are converted.
                return resposta as RespostaComandoGenerico<DemandaApontamento>;
            }
            catch (Exception ex)
            {
                // Logs the full exception before replacing it with a generic message, so the
                // detail exists only in the log.
                InfraEstrutura.Logger.Error(ex);
                // IsSucesso is false and the message is fixed, so the client never sees the
                // underlying error text.
                return new RespostaComandoGenerico<DemandaApontamento>() { IsSucesso = false, Mensagem = "Ocorreu algum erro ao salvar o apontamento da Demanda" };
            }
        }

        public IEnumerable<Demanda> CarregarDemandasAtivasParaFiscal(int codigoUsuario)
        {
            // The specification selects the active demands visible to this inspector's user code.
            var specification = RestEspeficicacao.CarregarDemandasAtivasParaFiscal(codigoUsuario);

            // Includes each demand's pointings with their photos, plus its collaborators, so the
            // app receives the full graph in one query.
            return _servicoBD.CarregarPorEspecificacoes(specification, x => x.ApontamentoDemandas.Select(y => y.FotoDemandas), x => x.ColaboradoresDemanda).ToList();
        }

        public IEnumerable<Tarefa> CarregarTarefasAtivasParaFiscal(int codigoUsuario)
        {
            var specification = RestEspeficicacao.CarregarTarefasAtivasParaFiscal(codigoUsuario);

            // Task counterpart: pointings with photos and the task collaborators are loaded
            // together, then materialized.
            return _servicoBD.CarregarPorEspecificacoes(specification, x => x.ApontamentoTarefas.Select(y => y.FotoTarefas), x => x.ColaboradoresTarefa).ToList();
        }

        #region IDisposable Members

        /// <summary>
        /// Metodo padrao para dispose com garbage collector
        /// </summary>
        public void Dispose()
        {
            // Releases the owned services through the shared overload. SuppressFinalize then stops
            // the finalizer from running Dispose(false) later.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sobrecarga do metodo necessário para liberar a classe em cascata (caso haja heranca posterior)
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The finalizer passes false, and then no other objects are touched, because they may
            // already have been finalized.
            if (disposing)
            {
                if (_servicoBD != null)
                {
                    _servicoBD.Dispose();
                    // Setting the field to null makes a second Dispose call skip this block
                    // instead of disposing twice.
                    _servicoBD = null;
                }

                if (_barramentoComando != null)
                {
                    _barramentoComando.Dispose();
                    // Same guard for the command bus. _repositoryDapper is not released here.
                    _barramentoComando = null;
                }

            }
        }

        /// <summary>
        /// Destructor default da classe que herda
        /// </summary>
        ~DemandaTarefaServicoRestBD()
        {
            // Runs only when Dispose was never called. With disposing false it releases nothing.
            Dispose(false);
        }

        #endregion



        public List<DemandaApontamento> CarregarApontamentosDemandasSemEndereco(int qtde)
        {
            // FIRST {0} limits the result to qtde rows. For example, qtde 50 returns at most 50
            // pointings. There is no ORDER BY, so which pending rows come back is not fixed.
            var sql = string.Format(@"SELECT FIRST {0} CODIGO, CODIGO_DEMANDA CodigoDemanda, DATA, LATITUDE, LONGITUDE, ENDERECO, CODIGO_TIPO_SERVICO CodigoTipoServico, 
                        CODIGO_SUB_TIPO_SERVICO CodigoSubTipoServico, OBSERVACAO, STATUS, CODIGO_FISCAL CodigoFiscal, GUID, NOME_STATUS NomeStatus,
                        ENDERECO_PROSPECTADO EnderecoProspectado, CODIGO_MEDIDA CodigoMedida, MEDIDA, DESCRICAO_MEDIDA DescricaoMedida
                        FROM DEMANDAS_APONTAMENTOS
                        WHERE ENDERECO_PROSPECTADO = 0", qtde);

            // The column aliases match the property names of DemandaApontamento so that Dapper can
            // map each row by name.
            return _repositoryDapper.GetList<DemandaApontamento>(sql).ToList();
        }

        public List<DemandaApontamentoFoto> CarregarApontamentosDemandasFotosSemEndereco(int qtde)
        {
            // Same pending-address filter over demand pointing photos, also capped at qtde rows
            // and with no fixed order.
            var sql = string.Format(@"SELECT FIRST {0} CODIGO, DATA, LATITUDE, LONGITUDE, ENDERECO, CODIGO_TIPO_SERVICO CodigoTipoServico, CODIGO_SUB_TIPO_SERVICO CodigoSubTipoServico,
                        CODIGO_APONTAMENTO_DEMANDA CodigoApontamentoDemanda, URL, ENDERECO_PROSPECTADO EnderecoProspectado, RELATORIO
                        FROM DEMANDAS_APONTAMENTOS_FOTOS
                        WHERE ENDERECO_PROSPECTADO = 0", qtde);

            return _repositoryDapper.GetList<DemandaApontamentoFoto>(sql).ToList();
        }

        public List<TarefaApontamento> CarregarApontamentosTarefasSemEndereco(int qtde)
        {
            // Task pointings also carry the macro-sector, sector, region and neighbourhood codes,
            // aliased to their property names.
            var sql = string.Format(@"SELECT FIRST {0} CODIGO, CODIGO_TAREFA CodigoTarefa, CODIGO_MACRO_SETOR CodigoMacroSetor, CODIGO_SETOR CodigoSetor, CODIGO_REGIAO CodigoRegiao, CODIGO_BAIRRO CodigoBairro, 
                        DATA, LATITUDE, LONGITUDE, ENDERECO, STATUS, NOME_STATUS NomeStatus, CODIGO_TIPO_SERVICO CodigoTipoServico, GUID, ENDERECO_PROSPECTADO EnderecoProspectado, 
                        CODIGO_SUB_TIPO_SERVICO CodigoSubTipoServico, CODIGO_MEDIDA CodigoMedida, DESCRICAO_MEDIDA DescricaoMedida, MEDIDA, OBSERVACAO 
                        FROM TAREFAS_APONTAMENTOS
                        WHERE ENDERECO_PROSPECTADO = 0", qtde);

            return _repositoryDapper.GetList<TarefaApontamento>(sql).ToList();
        }

        public List<TarefaApontamentoFoto> CarregarApontamentosTarefasFotosSemEndereco(int qtde)
        {
            // Task photo variant. It selects the parent pointing code but no RELATORIO column,
            // unlike the demand photo query.
            var sql = string.Format(@"SELECT FIRST {0} CODIGO, DATA, LATITUDE, LONGITUDE, ENDERECO, CODIGO_TIPO_SERVICO CodigoTipoServico, CODIGO_SUB_TIPO_SERVICO CodigoSubTipoServico, 
                        CODIGO_APONTAMENTO_TAREFA CodigoApontamentoTarefa, URL, ENDERECO_PROSPECTADO EnderecoProspectado
                        FROM TAREFAS_APONTAMENTOS_FOTOS
                        WHERE ENDERECO_PROSPECTADO = 0", qtde);

            return _repositoryDapper.GetList<TarefaApontamentoFoto>(sql).ToList();
        }

        public IRespostaComando AtualizarEnderecoDemandaApontamento(int codigoApontamento, int codigoDemanda, string endereco)
        {
            // Builds the command from the pointing code, its demand code and the resolved address
            // text. The bus does the update.
            var comando = new AtualizaEnderecoDemandaComando(codigoApontamento, codigoDemanda, endereco);
            return _barramentoComando.EnviarComandoGenerico(comando);
        }

        public IRespostaComando AtualizarEnderecoDemandaApontamentoFoto(int codigoDemandaFoto, string endereco)
        {
            var comando = new AtualizaEnderecoDemandaFotoComando(codigoDemandaFoto, endereco);
            // The photo update needs only the photo code and the address.
            return _barramentoComando.EnviarComandoGenerico(comando);
        }

        public IRespostaComando AtualizarEnderecoTarefaApontamento(int codigoTarefa, string endereco)
        {
            var comando = new AtualizaEnderecoTarefaComando(codigoTarefa, endereco);
            // Named codigoTarefa, but the value is handed to the task pointing address command
            // exactly as received.
            return _barramentoComando.EnviarComandoGenerico(comando);
        }

        public IRespostaComando AtualizarEnderecoTarefaApontamentoFoto(int codigoTarefaFoto, string endereco)
        {
            var comando = new AtualizaEnderecoTarefaFotoComando(codigoTarefaFoto, endereco);
            // Same pattern for a task pointing photo. The bus response is returned unchanged.
            return _barramentoComando.EnviarComandoGenerico(comando);
        }

        public IRespostaComando MarcarEnderecoDemandaApontamentoComoProspectado(List<int> codigosDemanda)
        {
            // Sends the whole list of codes in one command. The empty-list case is left to the
            // command handler.
            var comando = new MarcarEnderecoDemandaApontamentoComoProspectado(codigosDemanda);
            return _barramentoComando.EnviarComandoGenerico(comando);
        }

        public IRespostaComando MarcarEnderecoDemandaApontamentoFotoComoProspectado(List<int> codigosDemandaFoto)
        {
            // Batch marking for demand pointing photos.
            var comando = new MarcarEnderecoDemandaApontamentoFotoComoProspectado(codigosDemandaFoto);
            return _barramentoComando.EnviarComandoGenerico(comando);
        }

        public IRespostaComando MarcarEnderecoTarefaApontamentoComoProspectado(List<int> codigosTarefa)
        {
            // Batch marking for task pointings.
            var comando = new MarcarEnderecoTarefaApontamentoComoProspectado(codigosTarefa);
            return _barramentoComando.EnviarComandoGenerico(comando);
        }

        public IRespostaComando MarcarEnderecoTarefaApontamentoFotoComoProspectado(List<int> codigosTarefaFoto)
        {
            // Batch marking for task pointing photos.
            var comando = new MarcarEnderecoTarefaApontamentoFotoComoProspectado(codigosTarefaFoto);
            return _barramentoComando.EnviarComandoGenerico(comando);
        }

        public IEnumerable<DemandaColaborador> CarregarColaboradoresDemanda(int codigoDemanda)
        {
            var spec = DemandaTarefaEspecificacao.CarregarColaboradoresDemanda(codigoDemanda);
            // Loads the collaborators linked to one demand. The result is returned without
            // materializing it.
            return _servicoBD.CarregarPorEspecificacoes(spec);
        }

        public RespostaComandoGenerico<DemandaColaborador> RegistrarColaboradorDemanda(ColaboradoresDemanda demandaColaborador, string nomeColaborador, int codigoEmpresa)
        {
            // codigoEmpresa is accepted but not put into the command. Only the collaborator record
            // and its name are sent.
            var comando = new RegistrarColaboradorDemandaComando(demandaColaborador, nomeColaborador);
            var resposta = _barramentoComando.EnviarComandoGenerico(comando);
            // Returns null when the bus response is not a
            // RespostaComandoGenerico<DemandaColaborador>.
            return resposta as RespostaComandoGenerico<DemandaColaborador>;
        }

        public IEnumerable<TarefaColaborador> CarregarColaboradoresTarefa(int codigoTarefa)
        {
            var spec = DemandaTarefaEspecificacao.CarregarColaboradoresTarefa(codigoTarefa);
            // Task counterpart of CarregarColaboradoresDemanda.
            return _servicoBD.CarregarPorEspecificacoes(spec);
        }

        public RespostaComandoGenerico<TarefaColaborador> RegistrarColaboradorTarefa(ColaboradoresTarefa tarefaColaborador, string nomeColaborador, int codigoEmpresa)
        {
            // As with demands, only the collaborator record and name are sent to the bus.
            var comando = new RegistrarColaboradorTarefaComando(tarefaColaborador, nomeColaborador);
            var resposta = _barramentoComando.EnviarComandoGenerico(comando);
            // Returns null for a response of any other type.
            return resposta as RespostaComandoGenerico<TarefaColaborador>;
        }

        #region Dados de apoio e chaves de sessão

        /// <summary>
        /// Valor misturado ao MD5 de login; o mesmo de DemandaTarefaServicoRest, para os dois
        /// gerarem o mesmo hash.
        /// </summary>
        private const string SALT = "SALT_PLACEHOLDER";

        /// <summary>
        /// As tabelas de apoio vêm do serviço de dados de banco, sobre o mesmo serviço de entidades;
        /// por isso ele não é liberado aqui: o Dispose desta classe já libera _servicoBD.
        /// </summary>
        private DemandaTarefaConsultaServicoDadosBD ConsultaDadosBD
        {
            // Each access creates a new instance over the same query service and Dapper
            // repository. No state carries over between calls through this property.
            get { return new DemandaTarefaConsultaServicoDadosBD(_servicoBD, _repositoryDapper); }
        }

        public DadosApoio CarregarDadosDeApoio(int codigoEmpresa, int codigoUsuario)
        {
            // Delegates the whole supporting-data load to the data service for this company and
            // user.
            return ConsultaDadosBD.CarregarDadosDeApoio(codigoEmpresa, codigoUsuario);
        }

        public DadosApoioV2 CarregarDadosDeApoioV2(int codigoEmpresa, int codigoUsuario)
        {
            // Version 2 of the supporting data, served by the same data service.
            return ConsultaDadosBD.CarregarDadosDeApoioV2(codigoEmpresa, codigoUsuario);
        }

        /// <summary>
        /// Lidas do banco a cada chamada; o cache das unidades de medida fica no serviço de dados.
        /// </summary>
        public IEnumerable<Medidas> CarregarMedidasEmCache(int codigoEmpresa)
        {
            // Passes the measurement unit table and the string "Codigo" to the data service's
            // generic vertical-table loader, typed as Medidas.
            return ConsultaDadosBD.CarregarTabelaVertical<Medidas>(codigoEmpresa, TabelasDemandaTarefa.UnidadeMedida, "Codigo");
        }

        public string GerarMd5UsuarioLogin(string usuario, string idDispositivo, string senha)
        {
            // Hashes the text senha:SALT:idDispositivo. For example, password p and device d hash
            // "p:" + SALT + ":d". The usuario argument is not part of the hashed text, so the same
            // password on the same device always gives the same hash.
            return Ferramentas.md5(String.Format("{0}:{1}:{2}", senha, SALT, idDispositivo));
        }

        /// <summary>
        /// O GUID aleatório faz cada sessão ter um token diferente, mesmo para o mesmo usuário e
        /// dispositivo.
        /// </summary>
        public string GerarTokenSessao(string usuario, string idDispositivo)
        {
            // The hash of a constant string is recomputed on every call. It is the same value each
            // time.
            string senhaSalt = Ferramentas.md5("TOKEN_SALT_PLACEHOLDER");
            string guidAleatorio = Guid.NewGuid().ToString();
            // Hashes the username, appends the constant hash, the device id and the random GUID,
            // and hashes that string again. The resulting hex text is encoded as UTF-8 and then
            // Base64, so the token is ASCII text.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(Ferramentas.md5(Ferramentas.md5(usuario) + senhaSalt + idDispositivo + guidAleatorio)));
        }

        #endregion
    }
}
