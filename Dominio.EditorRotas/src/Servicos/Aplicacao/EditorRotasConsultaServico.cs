/*
 * Wraps an inner query service that does the actual work, passing each call's arguments on
 * unchanged and returning its result. Every method catches any exception, writes it through
 * Logger.Error and returns null instead, or false for the permission check, so a failed query
 * reaches the caller as a default value rather than as an exception. The constructor builds the
 * inner EditorRotasConsultaServicoCache itself from the given client and cache. Dispose releases
 * the inner service before the client.
 */
#region Refs

using System;
using System.Collections.Generic;
using Contexto.EditorRotas.Entidades;
using Dominio.EditorRotas.Contratos.Aplicacao;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Filtro;
using InfraEstrutura.Geral;

#endregion

namespace Dominio.EditorRotas.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class EditorRotasConsultaServico : IEditorRotasConsultaServico
    {
        #region Fields

        /// <summary>
        /// Built in the constructor around the same client instance held below, so this class and
        /// the inner service share one client.
        /// </summary>
        private readonly IEditorRotasConsultaServico _servico;

        /// <summary>
        /// Kept only so Dispose can release it; no query here uses it directly.
        /// </summary>
        private readonly IClienteGenerico _client;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// The cache goes only to the inner service, which is the only place it is read.
        /// </summary>
        public EditorRotasConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            _servico = new EditorRotasConsultaServicoCache(cache, client);
        }

        #endregion Constructors

        #region Methods

        public void Dispose()
        {
            // The inner service's Dispose also disposes the shared client and clears its cache
            // reference, and only after that is the client checked for null and disposed here.
            _servico.Dispose();
            if (_client != null) _client.Dispose();
            
        }

        public IEnumerable<SetorArea> CarregarFormaSetor(int codigoSetor, int codigoRota, bool rotaTemp)
        {
            try
            {
                // A null from this method means either that the inner call threw or that it
                // returned null itself; the two cases cannot be told apart here.
                return _servico.CarregarFormaSetor(codigoSetor, codigoRota, rotaTemp);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // A failure gives null, not an empty sequence, so callers that enumerate the
                // result must check for null first.
                return null;
            }
        }

        public IEnumerable<GridEditorRotas> CarregarSetoresUsuario(int codigoUsuario)
        {
            try
            {
                // Same pattern as every method below: forward, and on any exception log it and
                // return the default value.
                return _servico.CarregarSetoresUsuario(codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<PacmansMapa> CarregarPacmans(int codigoRota, bool temp)
        {
            try
            {
                return _servico.CarregarPacmans(codigoRota, temp);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<PontosRota> CarregarRota(int codigoRota, bool rotaTemp)
        {
            try
            {
                // The codigoRota and rotaTemp arguments are forwarded unchanged; this layer does
                // no validation of the route code.
                return _servico.CarregarRota(codigoRota, rotaTemp);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarConfiguracoes(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<RotaSetor> CarregarRotasSetor(int codigoSetor)
        {
            try
            {
                return _servico.CarregarRotasSetor(codigoSetor);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<VeiculoSetor> CarregarVeiculosSetor(int codigoSetor, DateTime data)
        {
            try
            {
                // The DateTime is forwarded as is; the inner service converts it to UTC before it
                // goes into the request.
                return _servico.CarregarVeiculosSetor(codigoSetor, data);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<VeiculoSetor> CarregarTodosVeiculos(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarTodosVeiculos(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<PontosRota> CarregarHistorico(int codigoVeiculo, DateTime dtInicio, DateTime dtFim)
        {
            try
            {
                // No check is made here that dtInicio comes before dtFim; both go unchanged to the
                // inner service, which converts each to UTC.
                return _servico.CarregarHistorico(codigoVeiculo, dtInicio, dtFim);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public InformacaoRota CarregarInformacaoRotaPorCodigoRota(int codigoRota, bool rotaTemp)
        {
            try
            {
                return _servico.CarregarInformacaoRotaPorCodigoRota(codigoRota, rotaTemp);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<SetorDescricao> CarregarSetores(int codigoUsuario)
        {
            try
            {
                return _servico.CarregarSetores(codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public GridEditorRotas CarregarNovaRota(int codigoRota)
        {
            try
            {
                // A single object rather than a list, but failure still yields null.
                return _servico.CarregarNovaRota(codigoRota);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<InconformidadesTrechos> CarregarInconformidades(int codigoRota, bool temp)
        {
            try
            {
                return _servico.CarregarInconformidades(codigoRota, temp);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public Veiculo CarregarDadosVeiculo(int codigoVeiculo)
        {
            try
            {
                return _servico.CarregarDadosVeiculo(codigoVeiculo);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public SetorRealizado CarregarSetoresRealizados(int codigoSetor)
        {
            try
            {
                return _servico.CarregarSetoresRealizados(codigoSetor);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<RotasTrechosInstrucoes> CarregarRotasTrechosInstrucoes()
        {
            try
            {
                return _servico.CarregarRotasTrechosInstrucoes();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public ObjetoFiltro CarregarFiltroCache(int codigoUsuario)
        {
            try
            {
                // The inner method reads only the cache, so a cache miss and a thrown exception
                // both reach the caller as null.
                return _servico.CarregarFiltroCache(codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<SetorRotaHorarioTemp> CarregarSetorRotaHorarioTemp(int codigoRota)
        {
            try
            {
                return _servico.CarregarSetorRotaHorarioTemp(codigoRota);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public PeriodoVisitaAgendaDto CarregarAgendaSetor(int codigoSetor, int codigoRota, bool rotasTemp)
        {
            try
            {
                // The flag is named rotasTemp here and is sent under that spelling by the inner
                // service, unlike rotaTemp in CarregarFormaSetor.
                return _servico.CarregarAgendaSetor(codigoSetor, codigoRota, rotasTemp);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public ResultGrid<IEnumerable<GridEditorRotas>> CarregarSetoresUsuarioFiltrada(int codigoUsuario, List<ItemFiltro> filtro, int skip, int take, string colOrdenada, bool revertSort)
        {
            try
            {
                // Paging and sorting arguments are forwarded untouched; on failure the whole grid
                // result is null, not an empty page.
                return _servico.CarregarSetoresUsuarioFiltrada(codigoUsuario, filtro, skip, take, colOrdenada, revertSort);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public bool CarregarPermissaoUsuarioSetor(int codigoUsuario, int codigoSetor)
        {
            try
            {
                // The only method with a value-type result.
                return _servico.CarregarPermissaoUsuarioSetor(codigoUsuario, codigoSetor);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // A thrown exception returns false, so a failed check looks the same to the caller
                // as a denied permission.
                return false;
            }
        }

        public GridEditorRotas CarregarItemGridEditorRotas(int codigoUsuario, int codigoRota, bool rotasTemp)
        {
            try
            {
                return _servico.CarregarItemGridEditorRotas(codigoUsuario, codigoRota, rotasTemp);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public AgendaRota CarregarAgendaRota(int codigoRota, bool rotasTemp)
        {
            try
            {
                // On failure null is returned, so the caller receives no AgendaRota and therefore
                // no weekday list.
                return _servico.CarregarAgendaRota(codigoRota, rotasTemp);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<SetorArea> CarregarFormaSetorPorDescricao(string descricaoSetor, int codigoRota, bool temp, int codigoEmpresa)
        {
            try
            {
                // descricaoSetor is not checked here; the inner service puts it into the request
                // exactly as given, null included.
                return _servico.CarregarFormaSetorPorDescricao(descricaoSetor, codigoRota, temp, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        #endregion Methods

    }
}
