/*
 * Serves as the service layer behind the mobile app's REST endpoints for demands (Demanda) and
 * tasks (Tarefa): sessions and login hashes, last-modified sync lists, loading records,
 * registering field reports (apontamentos), and back-filling addresses on reports and photos.
 * Almost every call is passed on to one of three collaborators: _restBD for database reads and
 * writes, _restEventos for registrations that go through it, and _servicoDados for support data
 * and lookups. The constructor builds _restEventos on top of the same _restBD, so both share one
 * database helper and one command bus. Most public methods catch every exception, log it and
 * return null, false or an empty list, while the address, collaborator and GUID methods let
 * exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades.FiscolApp;
using Contexto.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Exceptions;
using InfraEstrutura.Utils;
using Dominio.DemandaTarefa.ObjetoValor;
using Contexto.DemandaTarefa.Tipos;
using Dominio.DemandaTarefa.Comandos;
using System.Text.RegularExpressions;
using Contexto.DemandaTarefa.Entidades.Planejamento;
using Dominio.DemandaTarefa.Contratos.Dados;
using System.Collections.Concurrent;
using Dominio.DemandaTarefa.Contratos.Rest;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using InfraEstrutura.BarramentoComando.Contratos;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using InfraEstrutura.Dapper;
namespace Dominio.DemandaTarefa.Servicos.Rest
{
    #region Active Class
    [ActiveClassUnityDados]
    #endregion
    public class DemandaTarefaServicoRest : IDemandaTarefaServicoRest, IDisposable
    {
        /// <summary>
        /// Not readonly because Dispose sets it to null after disposing it.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoDemandaTarefa> _servicoBD;

        private readonly IDemandaTarefaConsultaServicoDados _servicoDados;
        /// <summary>
        /// Created by this class in the constructor, so this class disposes it.
        /// </summary>
        private DemandaTarefaServicoRestBD _restBD;
        /// <summary>
        /// Wraps _restBD, so registrations that go through it use the same database helper and
        /// command bus as the direct _restBD calls.
        /// </summary>
        private DemandaTarefaServicoRestEventos _restEventos;

        public IEnumerable<NivelAcessoBairro> HierarquiaBairros { get; set; }

        public DemandaTarefaServicoRest(
            IConsultaEntidadesDominioServico<ContextoDemandaTarefa> servicoBD,
            ICache cache,
            IBarramentoComando barramentoComando,
            IDemandaTarefaConsultaServicoDados servicoDados,
            IRepositoryDapper dapper)
        {
            // The same servicoBD instance goes into _restBD below, and Dispose later disposes it
            // here too.
            _servicoBD = servicoBD;
            _cache = cache;
            _servicoDados = servicoDados;
            // _restBD must exist before _restEventos, because _restEventos is constructed with it.
            _restBD = new DemandaTarefaServicoRestBD(_servicoBD, barramentoComando, dapper);
            _restEventos = new DemandaTarefaServicoRestEventos(_restBD);
        }

        public DadosApoio CarregarDadosDeApoio(int codigoEmpresa, int codigoUsuario)
        {
            return _servicoDados.CarregarDadosDeApoio(codigoEmpresa, codigoUsuario);
        }

        /// <summary>
        /// Returns the last sync time that _restBD finds for this user and information type, or
        /// null when that lookup throws.
        /// </summary>
        public DateTime? CarregarUltimaSincronizacao(int codigoUsuario, TiposInformacoesModificadas tipoInformacaoModificada, DateTime ifModifiedSince)
        {
            try
            {
                return _restBD.CarregarUltimaSincronizacao(codigoUsuario, tipoInformacaoModificada, ifModifiedSince);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Fixed salt placed between the password and the device id in the login hash.
        /// </summary>
        private readonly String SALT = "SALT_PLACEHOLDER";
        /// <summary>
        /// Builds the login hash as the md5 of "senha:SALT:idDispositivo", joined with colons in
        /// that order. The result depends on the device, so the same password gives a different
        /// hash on another device. Returns null if hashing throws.
        /// </summary>
        public string GerarMd5UsuarioLogin(string usuario, string idDispositivo, string senha)
        {
            try
            {
                return Ferramentas.md5(String.Format("{0}:{1}:{2}", senha, SALT, idDispositivo));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Looks up the user record by login name through _restBD. Returns null on any exception,
        /// so a null result can mean "not found" or "error".
        /// </summary>
        public Usuario CarregarUsuarioLogin(string usuario)
        {

            try
            {

                return _restBD.CarregarUsuarioLogin(usuario);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }

        }

        /// <summary>
        /// Returns true only when _restBD.RegistrarSessao completes without throwing. Any exception
        /// is logged and turned into false.
        /// </summary>
        public bool RegistrarSessao(RegistrarFiscolAppSessaoComando comando)
        {
            try
            {

                _restBD.RegistrarSessao(comando);

                return true;

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Failures are only logged. The caller gets no signal that the version was not recorded.
        /// </summary>
        public void RegistrarVersaoAppParaSessao(AtualizarVersaoFiscolAppSessaoComando comando)
        {
            try
            {

                _restBD.RegistrarVersaoAppParaSessao(comando);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The incoming header value is expected to look like "Bearer=&lt;token&gt;,
        /// id=&lt;device&gt;", and only the part after "Bearer=" is used to find the session.
        /// </summary>
        public FiscolAppSessao CarregarSessaoPorToken(string token)
        {
            try
            {

                // Both groups are greedy. For "Bearer=abc, id=xyz" group 1 is "abc". If the text
                // holds ", id=" more than once, the split happens at the last occurrence.
                string pattern = @"Bearer=(.*), id=(.*)";
                // A null token makes Regex.Match throw ArgumentNullException, which the catch
                // turns into a null session.
                Match match = Regex.Match(token, pattern);

                return _restBD.CarregarSessaoPorToken(match.Groups[1].Value);

            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;

            }
        }

        /// <summary>
        /// Sync read for one information type. When the client sends a real If-Modified-Since date,
        /// the user's stored last-modified entries for that date and type are cleared first, and
        /// then the list is loaded.
        /// </summary>
        public IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorUsuario(TiposInformacoesModificadas tipoInformacaoModificada, int codigoUsuario, DateTime? ifModifiedSince)
        {
            try
            {
                // A null date or DateTime.MinValue counts as "no date sent". In that case nothing
                // is removed and the load runs with the date as given.
                if (ifModifiedSince != null && ifModifiedSince > DateTime.MinValue)
                {
                    var comandoRemover = new RemoverLastModifiedUsuarioComando()
                    {
                        DataHora = ifModifiedSince.Value,
                        CodigoUsuario = codigoUsuario,
                        TipoInformacao = tipoInformacaoModificada
                    };

                    // Goes through the public wrapper, so an exception inside removal comes back
                    // as a null response here instead of aborting the load.
                    var resposta = RemoverUltimasModificacoesPorUsuarioData(comandoRemover);

                    // A failed cleanup is logged but does not stop the load below, so the client
                    // still gets the list.
                    if (resposta == null || !resposta.Sucesso)
                    {
                        Logger.Error(new Exception(string.Format("Não foi possível limpar a base de last modified para usuário {0} e data {1}", codigoUsuario, ifModifiedSince)));
                    }
                }

                return _restBD.CarregarUltimasModificacoesPorUsuario(tipoInformacaoModificada, codigoUsuario, ifModifiedSince);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<FiscolAppLastModified>();
            }

        }

        /// <summary>
        /// Returns an empty list instead of null when loading fails, so callers can enumerate the
        /// result without a null check.
        /// </summary>
        public IEnumerable<Demanda> CarregarDemandas(List<int> codigos)
        {
            try
            {
                return _restBD.CarregarDemandas(codigos);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<Demanda>();

            }
        }

        /// <summary>
        /// Returns null when _restBD throws. The callers above treat null the same as a response
        /// with Sucesso false.
        /// </summary>
        public RespostaComando RemoverUltimasModificacoesPorUsuarioData(RemoverLastModifiedUsuarioComando comando)
        {

            try
            {

                return _restBD.RemoverUltimasModificacoesPorUsuarioData(comando);

            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Same remove-then-load sequence as CarregarUltimasModificacoesPorUsuario, but for a list
        /// of information types. The list goes into TiposInformacoes instead of TipoInformacao.
        /// </summary>
        public IEnumerable<FiscolAppLastModified> CarregarListaUltimasModificacoesPorUsuario(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince)
        {
            try
            {

                if (ifModifiedSince != null && ifModifiedSince > DateTime.MinValue)
                {

                    var comandoRemover = new RemoverLastModifiedUsuarioComando()
                    {
                        DataHora = ifModifiedSince.Value,
                        CodigoUsuario = codigoUsuario,
                        TiposInformacoes = tiposInformacoesModificadas
                    };

                    var resposta = RemoverUltimasModificacoesPorUsuarioData(comandoRemover);

                    if (resposta == null || !resposta.Sucesso)
                    {
                        Logger.Error(new Exception(string.Format("Não foi possível limpar a base de last modified para usuário {0} e data {1}", codigoUsuario, ifModifiedSince)));
                    }
                }

                return _restBD.CarregarListaUltimasModificacoesPorUsuario(tiposInformacoesModificadas, codigoUsuario, ifModifiedSince);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<FiscolAppLastModified>();
            }


        }

        /// <summary>
        /// Records the device status through _restBD and passes its response on, or returns null if
        /// that call throws.
        /// </summary>
        public RespostaComando RegistrarStatusDispositivo(RegistrarFiscolAppStatusComando comando)
        {
            try
            {

                return _restBD.RegistrarStatusDispositivo(comando);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// On failure returns an empty list typed with the fully qualified Tarefa entity, the same
        /// type as the declared return.
        /// </summary>
        public IEnumerable<Tarefa> CarregarTarefas(List<int> codigosTarefas)
        {
            try
            {
                return _restBD.CarregarTarefas(codigosTarefas);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<Contexto.DemandaTarefa.Entidades.Tarefa>();

            }
        }

        /// <summary>
        /// Loads one demand by id in its mobile form. Returns null both when none is found and when
        /// the lookup throws.
        /// </summary>
        public DemandaMobile CarregarDemanda(long id)
        {
            try
            {

                return _restBD.CarregarDemanda(id);

            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;

            }
        }

        /// <summary>
        /// Task counterpart of CarregarDemanda: returns the mobile task for the id, or null on
        /// error.
        /// </summary>
        public TarefaMobile CarregarTarefa(long id)
        {
            try
            {

                return _restBD.CarregarTarefa(id);

            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;

            }
        }

        /// <summary>
        /// Registration runs through _restEventos with the field officer's name and e-mail. Any
        /// exception becomes a null response instead of a failed RespostaComandoGenerico.
        /// </summary>
        public RespostaComandoGenerico<Contexto.DemandaTarefa.Entidades.Demanda> RegistrarDemandas(ResumoDemanda demanda, int codigoUsuario, int codigoEmpresa, string nomeFiscal, string emailFiscal)
        {
            try
            {

                return _restEventos.RegistrarDemandas(demanda, codigoUsuario, codigoEmpresa, nomeFiscal, emailFiscal);

            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Before a task report is saved, the current task is read. If it is already Executada, its
        /// TarefaExclusao last-modified entry is removed first, and then the report is registered.
        /// </summary>
        public RespostaComandoGenerico<TarefaApontamento> RegistrarApontamentoTarefa(ApontamentoTarefa tarefa)
        {
            try
            {
                // An IdTarefa that Convert.ToInt32 cannot convert throws here. The catch then
                // returns null and no report is registered.
                var tarefaConsulta = _servicoDados.CarregarTarefa(Convert.ToInt32(tarefa.IdTarefa));
                // A task that is missing, or in any status other than Executada, skips the removal
                // and goes straight to registration.
                if (tarefaConsulta != null && tarefaConsulta.Status.Equals(StatusTarefa.Executada))
                {
                    var comandoExclusao = new RemoverLastModifiedExclusaoTarefaComando()
                    {
                        CodigoTarefa = tarefa.IdTarefa,
                        TipoInformacao = TiposInformacoesModificadas.TarefaExclusao,
                    };

                    // The result of this removal is not checked, so registration continues even if
                    // it fails without throwing.
                    _restBD.RemoverExclusaoLastModifiedPorCodigoTarefa(comandoExclusao);
                }

                return _restEventos.RegistrarApontamentoTarefa(tarefa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads the user by numeric code. As with the login lookup, null covers both "not found"
        /// and "error".
        /// </summary>
        public Usuario CarregarUsuarioCodigo(int codigoUsuario)
        {
            try
            {

                return _restBD.CarregarUsuarioCodigo(codigoUsuario);

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }

        }

        /// <summary>
        /// Remove-then-load sync scoped to one demand. The removal command also carries
        /// CodigoDemanda, so clearing is limited to that demand's entries for the given user, date
        /// and types.
        /// </summary>
        public IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoDemanda(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince, long codigoDemanda)
        {
            try
            {

                if (ifModifiedSince != null && ifModifiedSince > DateTime.MinValue)
                {
                    var comandoRemover = new RemoverLastModifiedDemandaComando()
                    {
                        DataHora = ifModifiedSince.Value,
                        CodigoUsuario = codigoUsuario,
                        TiposInformacoes = tiposInformacoesModificadas,
                        CodigoDemanda = codigoDemanda
                    };

                    // Called through the public wrapper, so a throwing removal shows up as a null
                    // response and is only logged before the load.
                    var resposta = RemoverUltimasModificacoesPorUsuarioDataDemanda(comandoRemover);

                    if (resposta == null || !resposta.Sucesso)
                    {
                        Logger.Error(new Exception(string.Format("Não foi possível limpar a base de last modified para usuário {0} e data {1}", codigoUsuario, ifModifiedSince)));
                    }
                }
                return _restBD.CarregarUltimasModificacoesPorCodigoDemanda(tiposInformacoesModificadas, codigoUsuario, ifModifiedSince, codigoDemanda);


            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<FiscolAppLastModified>();
            }

        }

        /// <summary>
        /// Wraps the demand-scoped removal and returns null when _restBD throws.
        /// </summary>
        public RespostaComando RemoverUltimasModificacoesPorUsuarioDataDemanda(RemoverLastModifiedDemandaComando comando)
        {
            try
            {

                return _restBD.RemoverUltimasModificacoesPorUsuarioDataDemanda(comando);

            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds a new session token: md5 of (md5 of the user name + md5 of the fixed token salt +
        /// device id + a fresh GUID). The hash string is UTF-8 encoded and returned as Base64.
        /// Because of the GUID, every call gives a different token for the same user and device.
        /// There is no try/catch, so exceptions reach the caller.
        /// </summary>
        public string GerarTokenSessao(string usuario, string idDispositivo)
        {

            string senhaSalt = Ferramentas.md5("TOKEN_SALT_PLACEHOLDER");
            string guidAleatorio = Guid.NewGuid().ToString();
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(Ferramentas.md5((Ferramentas.md5(usuario) + senhaSalt + idDispositivo + guidAleatorio))));

        }

        /// <summary>
        /// Task counterpart of CarregarUltimasModificacoesPorCodigoDemanda: entries for this task
        /// are cleared for the given date and types, then the list is loaded.
        /// </summary>
        public IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoTarefa(List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario, DateTime? ifModifiedSince, long codigoTarefa)
        {
            try
            {

                if (ifModifiedSince != null && ifModifiedSince > DateTime.MinValue)
                {
                    var comandoRemover = new RemoverLastModifiedTarefaComando()
                    {
                        DataHora = ifModifiedSince.Value,
                        CodigoUsuario = codigoUsuario,
                        TiposInformacoes = tiposInformacoesModificadas,
                        CodigoTarefa = codigoTarefa
                    };

                    // A cleanup failure is only logged, and the load below still runs.
                    var resposta = RemoverUltimasModificacoesPorUsuarioDataTarefa(comandoRemover);

                    if (resposta == null || !resposta.Sucesso)
                    {
                        Logger.Error(new Exception(string.Format("Não foi possível limpar a base de last modified para usuário {0} e data {1}", codigoUsuario, ifModifiedSince)));
                    }
                }
                return _restBD.CarregarUltimasModificacoesPorCodigoTarefa(tiposInformacoesModificadas, codigoUsuario, ifModifiedSince, codigoTarefa);


            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<FiscolAppLastModified>();
            }

        }

        /// <summary>
        /// Wraps the task-scoped removal and returns null when _restBD throws.
        /// </summary>
        public RespostaComando RemoverUltimasModificacoesPorUsuarioDataTarefa(RemoverLastModifiedTarefaComando comando)
        {
            try
            {

                return _restBD.RemoverUltimasModificacoesPorUsuarioDataTarefa(comando);

            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Demand counterpart of RegistrarApontamentoTarefa. If the stored demand is already
        /// Executada, its DemandaExclusao last-modified entry is removed before the report is
        /// registered through _restEventos.
        /// </summary>
        public RespostaComandoGenerico<DemandaApontamento> RegistrarApontamentoDemandas(ApontamentoDemanda apontamentoDemanda)
        {
            try
            {
                // An IdDemanda that Convert.ToInt32 cannot convert throws here. The catch then
                // returns null without registering.
                var demandaConsulta = _servicoDados.CarregarDemanda(Convert.ToInt32(apontamentoDemanda.IdDemanda));
                if (demandaConsulta != null && demandaConsulta.Status.Equals(StatusDemanda.Executada))
                {
                    var comandoExclusao = new RemoverLastModifiedExclusaoDemandaComando()
                    {
                        CodigoDemanda = apontamentoDemanda.IdDemanda,
                        TipoInformacao = TiposInformacoesModificadas.DemandaExclusao
                    };

                    // The removal response is ignored, and registration proceeds regardless.
                    _restBD.RemoverExclusaoLastModifiedPorCodigoDemanda(comandoExclusao);
                }

                return _restEventos.RegistrarApontamentoDemandas(apontamentoDemanda);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads the demands that _restBD treats as active for this officer. Returns an empty list
        /// on error.
        /// </summary>
        public IEnumerable<Demanda> CarregarDemandasAtivasParaFiscal(int codigoUsuario)
        {
            try
            {
                return _restBD.CarregarDemandasAtivasParaFiscal(codigoUsuario);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<Demanda>();

            }
        }

        /// <summary>
        /// Loads the tasks that _restBD treats as active for this officer. Returns an empty list on
        /// error.
        /// </summary>
        public IEnumerable<Tarefa> CarregarTarefasAtivasParaFiscal(int codigoUsuario)
        {
            try
            {
                return _restBD.CarregarTarefasAtivasParaFiscal(codigoUsuario);
            }
            catch (Exception ex)
            {

                Logger.Error(ex);
                return new List<Tarefa>();

            }
        }

        #region IDisposable Support
        /// <summary>
        /// SuppressFinalize stops the finalizer from running after an explicit Dispose.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Kept only so Dispose can clear it. It is set to null and never disposed.
        /// </summary>
        private ICache _cache;

        /// <summary>
        /// Disposes the owned helpers in this order: _servicoBD, _restEventos, _restBD. Each field
        /// is set to null afterwards, so a second call finds nothing left to dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_servicoBD != null)
                {
                    _servicoBD.Dispose();
                    _servicoBD = null;
                }
                if (_restEventos != null)
                {
                    _restEventos.Dispose();
                    _restEventos = null;
                }

                if (_restBD != null)
                {
                    _restBD.Dispose();
                    _restBD = null;
                }

                if (_cache != null)
                    _cache = null;
            }
        }

        /// <summary>
        /// Calls Dispose(false), which skips the whole disposing block, so finalization releases
        /// nothing.
        /// </summary>
        ~DemandaTarefaServicoRest()
        {
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Batch read of demand reports without an address, limited to qtde rows. Unlike most
        /// methods above, there is no try/catch, so exceptions reach the caller.
        /// </summary>
        public List<DemandaApontamento> CarregarApontamentosDemandasSemEndereco(int qtde)
        {
            return _restBD.CarregarApontamentosDemandasSemEndereco(qtde);
        }

        /// <summary>
        /// Batch of up to qtde demand report photos without an address. Errors propagate.
        /// </summary>
        public List<DemandaApontamentoFoto> CarregarApontamentosDemandasFotosSemEndereco(int qtde)
        {
            return _restBD.CarregarApontamentosDemandasFotosSemEndereco(qtde);
        }

        /// <summary>
        /// Batch of up to qtde task reports without an address. Errors propagate.
        /// </summary>
        public List<TarefaApontamento> CarregarApontamentosTarefasSemEndereco(int qtde)
        {
            return _restBD.CarregarApontamentosTarefasSemEndereco(qtde);
        }

        /// <summary>
        /// Batch of up to qtde task report photos without an address. Errors propagate.
        /// </summary>
        public List<TarefaApontamentoFoto> CarregarApontamentosTarefasFotosSemEndereco(int qtde)
        {
            return _restBD.CarregarApontamentosTarefasFotosSemEndereco(qtde);
        }

        /// <summary>
        /// Stores the resolved address on one demand report. The report is identified by both
        /// codigoApontamento and codigoDemanda.
        /// </summary>
        public IRespostaComando AtualizarEnderecoDemandaApontamento(int codigoApontamento, int codigoDemanda, string endereco)
        {
            return _restBD.AtualizarEnderecoDemandaApontamento(codigoApontamento, codigoDemanda, endereco);
        }

        /// <summary>
        /// Stores the resolved address on one demand report photo, identified only by its own code.
        /// </summary>
        public IRespostaComando AtualizarEnderecoDemandaApontamentoFoto(int codigoDemandaFoto, string endereco)
        {
            return _restBD.AtualizarEnderecoDemandaApontamentoFoto(codigoDemandaFoto, endereco);
        }

        /// <summary>
        /// Stores the address on a task report. Only codigoTarefa is passed, so _restBD decides
        /// which report rows it reaches.
        /// </summary>
        public IRespostaComando AtualizarEnderecoTarefaApontamento(int codigoTarefa, string endereco)
        {
            return _restBD.AtualizarEnderecoTarefaApontamento(codigoTarefa, endereco);
        }

        /// <summary>
        /// Stores the resolved address on one task report photo.
        /// </summary>
        public IRespostaComando AtualizarEnderecoTarefaApontamentoFoto(int codigoTarefaFoto, string endereco)
        {
            return _restBD.AtualizarEnderecoTarefaApontamentoFoto(codigoTarefaFoto, endereco);
        }

        /// <summary>
        /// Flags a batch of demand reports as prospected, so they can be told apart from ones still
        /// waiting for an address. The response comes back from _restBD as is.
        /// </summary>
        public IRespostaComando MarcarEnderecoDemandaApontamentoComoProspectado(List<int> codigosDemanda)
        {
            return _restBD.MarcarEnderecoDemandaApontamentoComoProspectado(codigosDemanda);
        }

        /// <summary>
        /// Flags a batch of demand report photos as prospected.
        /// </summary>
        public IRespostaComando MarcarEnderecoDemandaApontamentoFotoComoProspectado(List<int> codigosDemandaFoto)
        {
            return _restBD.MarcarEnderecoDemandaApontamentoFotoComoProspectado(codigosDemandaFoto);
        }

        /// <summary>
        /// Flags a batch of task reports as prospected.
        /// </summary>
        public IRespostaComando MarcarEnderecoTarefaApontamentoComoProspectado(List<int> codigosTarefa)
        {
            return _restBD.MarcarEnderecoTarefaApontamentoComoProspectado(codigosTarefa);
        }

        /// <summary>
        /// Flags a batch of task report photos as prospected.
        /// </summary>
        public IRespostaComando MarcarEnderecoTarefaApontamentoFotoComoProspectado(List<int> codigosTarefaFoto)
        {
            return _restBD.MarcarEnderecoTarefaApontamentoFotoComoProspectado(codigosTarefaFoto);
        }

        /// <summary>
        /// V2 support data comes from _servicoDados, not _restBD, with no error handling here.
        /// </summary>
        public Dominio.DemandaTarefa.ObjetoValor.v2.DadosApoioV2 CarregarDadosDeApoioV2(int codigoEmpresa, int codigoUsuario)
        {
            return _servicoDados.CarregarDadosDeApoioV2(codigoEmpresa, codigoUsuario);
        }

        /// <summary>
        /// Loads the collaborators linked to one demand, without error handling.
        /// </summary>
        public IEnumerable<DemandaColaborador> CarregarColaboradoresDemanda(int codigoDemanda)
        {
            return _restBD.CarregarColaboradoresDemanda(codigoDemanda);
        }

        /// <summary>
        /// The nomeColaborador argument is always replaced by the name that _servicoDados finds for
        /// the matricula within the company. The value the caller passed in is never used.
        /// </summary>
        public RespostaComandoGenerico<DemandaColaborador> RegistrarColaboradorDemanda(ColaboradoresDemanda demandaColaborador, string nomeColaborador, int codigoEmpresa)
        {
            nomeColaborador = _servicoDados.CarregarColaboradorPorMatricula(demandaColaborador.Matricula, codigoEmpresa);
            return _restBD.RegistrarColaboradorDemanda(demandaColaborador, nomeColaborador, codigoEmpresa);
        }

        /// <summary>
        /// Loads the collaborators linked to one task, without error handling.
        /// </summary>
        public IEnumerable<TarefaColaborador> CarregarColaboradoresTarefa(int codigoTarefa)
        {
            return _restBD.CarregarColaboradoresTarefa(codigoTarefa);
        }

        /// <summary>
        /// Same as RegistrarColaboradorDemanda: the name is looked up by matricula and company, and
        /// that lookup overrides the argument before registration.
        /// </summary>
        public RespostaComandoGenerico<TarefaColaborador> RegistrarColaboradorTarefa(ColaboradoresTarefa tarefaColaborador, string nomeColaborador, int codigoEmpresa)
        {
            nomeColaborador = _servicoDados.CarregarColaboradorPorMatricula(tarefaColaborador.Matricula, codigoEmpresa);
            return _restBD.RegistrarColaboradorTarefa(tarefaColaborador, nomeColaborador, codigoEmpresa);
        }

        /// <summary>
        /// Passes the company's measures (Medidas) straight from _servicoDados.
        /// </summary>
        public IEnumerable<Medidas> CarregarMedidasEmCache(int codigoEmpresa)
        {
            return _servicoDados.CarregarMedidasEmCache(codigoEmpresa);
        }

        /// <summary>
        /// Returns the GUID string stored for the demand id, as given by _restBD.
        /// </summary>
        public string CarregarGuidDemanda(long id)
        {
            return _restBD.CarregarGuidDemanda(id);
        }

        /// <summary>
        /// Returns the GUID string stored for the task id, as given by _restBD.
        /// </summary>
        public string CarregarGuidTarefa(long id)
        {
            return _restBD.CarregarGuidTarefa(id);
        }
    }
}
