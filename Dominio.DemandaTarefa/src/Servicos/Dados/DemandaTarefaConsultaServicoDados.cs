/*
 * Loads demands, tasks, their support tables, links between those tables, photos, reports and
 * vehicle data by forwarding each query to one of two helpers built in the constructor. One is a
 * database helper over the domain query service and the Dapper repository; the other is a cache
 * helper that is itself given the database helper and the ICache. Most methods wrap the forwarded
 * call in a try/catch that logs through Logger.Error and returns a fallback: an empty List for
 * collections, null for single objects, false for the one boolean check. A few methods forward
 * without a try, so their exceptions reach the caller. The four fields are shared by every method
 * and are released and set to null by Dispose.
 */
using System;
using System.Collections.Generic;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.ObjetoValor.ObjetosParaRelatorioExcel;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.DemandaTarefa.ObjetoValor.v2;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
using Fiscal = Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.Fiscal;
using TipoFiscal = Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.TipoFiscal;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    /// <summary>
    /// Implements IDemandaTarefaConsultaServicoDados entirely by delegation and holds no query
    /// logic itself, so a change to what a query returns belongs in the BD or cache helper, while a
    /// change to how failures reach the caller belongs here.
    /// </summary>
    [ActiveClassUnityDados]
    public sealed class DemandaTarefaConsultaServicoDados : IDemandaTarefaConsultaServicoDados
    {
        #region Atributos

        /// <summary>
        /// Domain query service passed in by the caller; the BD helper is given this same instance,
        /// and Dispose disposes it before it disposes either helper.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoDemandaTarefa> _servicoBD;
        /// <summary>
        /// No method reads this after construction. Dispose only drops the reference and never
        /// disposes it.
        /// </summary>
        private ICache _cache;
        /// <summary>
        /// Database helper. Methods that forward here reach the data source without going through
        /// the cache helper, and the cache helper was constructed on top of this same instance.
        /// </summary>
        private DemandaTarefaConsultaServicoDadosBD _servicoComumBD;
        /// <summary>
        /// Cache helper that most of the listing and support-table queries go through; it received
        /// both the BD helper and the ICache at construction.
        /// </summary>
        private DemandaTarefaConsultaServicoDadosCache _servicoComumCache;

        #endregion

        /// <summary>
        /// The repository is not kept in a field; it reaches the data layer only through the BD
        /// helper built below.
        /// </summary>
        public DemandaTarefaConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoDemandaTarefa> servicoBD, ICache cache, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _cache = cache;
            // Must be built before the cache helper, because the next line passes this instance
            // into it; swapping the two lines would hand the cache helper a null.
            _servicoComumBD = new DemandaTarefaConsultaServicoDadosBD(_servicoBD, repositoryDapper);
            _servicoComumCache = new DemandaTarefaConsultaServicoDadosCache(_servicoComumBD, _cache);
        }

        #region interface

        /// <summary>
        /// Goes through the cache helper, unlike CarregarDetalheTarefa, which goes to the BD
        /// helper. Returns null on any exception, so null here means either a failure or a null
        /// returned by the helper.
        /// </summary>
        public DetalheDemanda CarregarDetalheDemanda(int codigoDemanda)
        {
            try
            {
                return this._servicoComumCache.CarregarDetalheDemanda(codigoDemanda);
            }
            catch (Exception e)
            {
                // Catching Exception traps every failure, including the NullReferenceException
                // raised when this is called after Dispose has cleared the helper fields.
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Keyed by an apontamento code plus the company rather than by a task code, and read
        /// straight from the BD helper without the cache helper.
        /// </summary>
        public DetalheTarefa CarregarDetalheTarefa(int codigoApontamento, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumBD.CarregarDetalheTarefa(codigoApontamento, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Each field is checked before use, so a second call finds them all null and does nothing.
        /// After this runs, the wrapped query methods log a NullReferenceException and return their
        /// fallback, while the unwrapped ones throw it to the caller.
        /// </summary>
        public void Dispose()
        {
            if (_servicoBD != null)
            {
                // This instance was also handed to the BD helper at construction, so disposing it
                // here comes before the helpers are disposed below.
                _servicoBD.Dispose();
                _servicoBD = null;
            }
            if (_servicoComumCache != null)
            {
                // The cache helper is disposed before the BD helper it was built on.
                _servicoComumCache.Dispose();
                _servicoComumCache = null;
            }
            if (_servicoComumBD != null)
            {
                _servicoComumBD.Dispose();
                _servicoComumBD = null;
            }
            // Only the reference is cleared; the ICache object itself is not disposed here.
            if (_cache != null)
                _cache = null;
        }

        /// <summary>
        /// The try covers only the call that produces the sequence. If the returned IEnumerable is
        /// evaluated lazily, exceptions raised while the caller later enumerates it are not caught
        /// here.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandas(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarDemandas(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // An empty list is returned both on failure and when there are simply no demands,
                // so callers cannot tell the two apart from the result alone.
                return new List<GridDemanda>();
            }
        }

        /// <summary>
        /// This method and the EmCache loaders below it all take only the company code and route to
        /// the cache helper's EmCache method of the same name, each returning an empty list of its
        /// own type on failure.
        /// </summary>
        public IEnumerable<Fiscal> CarregarFiscaisEmCache(int codigoEmpresa)
        {
            try
            {
                // Fiscal here resolves through the using alias to the TabelasDinamicas type, not
                // to any other Fiscal in the imported namespaces.
                return this._servicoComumCache.CarregarFiscaisEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Fiscal>();
            }
        }

        public IEnumerable<MacroSetor> CarregarMacroSetoresEmCache(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarMacroSetoresEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<MacroSetor>();
            }
        }

        public IEnumerable<Regiao> CarregarRegioesEmCache(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarRegioesEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Regiao>();
            }
        }

        public IEnumerable<Setor> CarregarSetoresEmCache(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarSetoresEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Setor>();
            }
        }

        public IEnumerable<Bairro> CarregarBairrosEmCache(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarBairrosEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Bairro>();
            }
        }

        public IEnumerable<Equipe> CarregarEquipesEmCache(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarEquipesEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Equipe>();
            }
        }

        public IEnumerable<TipoServico> CarregarTiposServicosEmCache(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarTiposServicosEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<TipoServico>();
            }
        }

        public IEnumerable<SubTipoServico> CarregarSubTiposServicosEmCache(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarSubTiposServicosEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<SubTipoServico>();
            }
        }

        /// <summary>
        /// TipoFiscal is likewise aliased to the TabelasDinamicas type.
        /// </summary>
        public IEnumerable<TipoFiscal> CarregarTiposFiscaisEmCache(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarTiposFiscaisEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<TipoFiscal>();
            }
        }

        /// <summary>
        /// This method and the loaders below it without the EmCache suffix also route to the cache
        /// helper, to methods distinct from the EmCache ones, with the same empty-list fallback.
        /// </summary>
        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarMacroSetores(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<MacroSetor>();
            }
        }

        public IEnumerable<Regiao> CarregarRegioes(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarRegioes(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Regiao>();
            }
        }

        public IEnumerable<Setor> CarregarSetores(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarSetores(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Setor>();
            }
        }

        public IEnumerable<Bairro> CarregarBairros(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarBairros(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Bairro>();
            }
        }

        /// <summary>
        /// Returns the aliased TabelasDinamicas Fiscal type, like CarregarFiscaisEmCache.
        /// </summary>
        public IEnumerable<Fiscal> CarregarFiscais(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarFiscais(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Fiscal>();
            }
        }

        public IEnumerable<Equipe> CarregarEquipes(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarEquipes(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Equipe>();
            }
        }

        public IEnumerable<TipoServico> CarregarTiposServicos(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarTiposServicos(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<TipoServico>();
            }
        }

        public IEnumerable<SubTipoServico> CarregarSubTiposServicos(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarSubTiposServicos(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<SubTipoServico>();
            }
        }

        public IEnumerable<TipoFiscal> CarregarTiposFiscais(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarTiposFiscais(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<TipoFiscal>();
            }
        }
    
        /// <summary>
        /// Photos are read from the BD helper and are scoped by both demand and company.
        /// </summary>
        public IEnumerable<DemandaApontamentoFoto> CarregarFotosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumBD.CarregarFotosDemanda(codigoDemanda, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<DemandaApontamentoFoto>();
            }
        }

        /// <summary>
        /// Generic loader with no try/catch, so any exception from the BD helper reaches the caller
        /// unlogged. The class constraint on T and the key column name are passed through
        /// unchecked.
        /// </summary>
        public IEnumerable<T> CarregarTabelaVertical<T>(int codigoEmpresa, TabelasDemandaTarefa nomeTabela, string nomeCampoChave) where T : class
        {
            return this._servicoComumBD.CarregarTabelaVertical<T>(codigoEmpresa, nomeTabela, nomeCampoChave);
        }

        /// <summary>
        /// Returns bare integer codes rather than entities, and like the other code-returning link
        /// loaders below it has no try/catch.
        /// </summary>
        public IEnumerable<int> CarregarVinculacao(int codigoEmpresa, int codigoGrupoPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            return this._servicoComumBD.CarregarVinculacao(codigoEmpresa, codigoGrupoPai, nomeVinculacao);
        }

        /// <summary>
        /// Same parameters as CarregarVinculacao but forwards to a separate BD helper method;
        /// errors propagate to the caller.
        /// </summary>
        public IEnumerable<int> CarregarVinculacao_X_Fiscal(int codigoEmpresa, int codigoGrupoPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            return this._servicoComumBD.CarregarVinculacao_X_Fiscal(codigoEmpresa, codigoGrupoPai, nomeVinculacao);
        }

        /// <summary>
        /// Takes a parent record code rather than a parent group code; the value is forwarded
        /// unchanged.
        /// </summary>
        public IEnumerable<int> CarregarVinculacaoFiscal(int codigoEmpresa, int codigoRegistroPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            return this._servicoComumBD.CarregarVinculacaoFiscal(codigoEmpresa, codigoRegistroPai, nomeVinculacao);
        }

        /// <summary>
        /// Takes the child group code instead of a parent code and forwards it unchanged; errors
        /// propagate.
        /// </summary>
        public IEnumerable<int> CarregarVinculacaoFiscalInvertido(int codigoEmpresa, int codigoGrupoFilho, VinculacaoDemandaTarefa nomeVinculacao)
        {
            return this._servicoComumBD.CarregarVinculacaoFiscalInvertido(codigoEmpresa, codigoGrupoFilho, nomeVinculacao);
        }

        /// <summary>
        /// Unlike the integer link loaders above, this and the following typed link loaders go
        /// through the cache helper, return entities, and fall back to an empty list on error.
        /// </summary>
        public IEnumerable<Equipe> CarregarVinculacao_Bairro_Equipe(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_Bairro_Equipe(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Equipe>();
            }
        }

        public IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_Equipe_Fiscal(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Fiscal>();
            }
        }
    
        public IEnumerable<Regiao> CarregarVinculacao_MacroSetor_Regiao(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_MacroSetor_Regiao(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Regiao>();
            }
        }

        public IEnumerable<Setor> CarregarVinculacao_Regiao_Setor(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_Regiao_Setor(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Setor>();
            }
        }

        public IEnumerable<Bairro> CarregarVinculacao_Setor_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_Setor_Bairro(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Bairro>();
            }
        }

        public IEnumerable<SubTipoServico> CarregarVinculacao_TipoServico_SubTipoServico(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_TipoServico_SubTipoServico(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<SubTipoServico>();
            }
        }

        /// <summary>
        /// Bairros linked to a fiscal, keyed by the code passed as codigoGrupoPai.
        /// </summary>
        public IEnumerable<Bairro> CarregarVinculacao_Fiscal_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_Fiscal_Bairro(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Bairro>();
            }
        }

        /// <summary>
        /// Returns Fiscal entities for the given parent code, through the cache helper.
        /// </summary>
        public IEnumerable<Fiscal> CarregarVinculacao_Fiscal_Regiao(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_Fiscal_Regiao(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Fiscal>();
            }
        }

        /// <summary>
        /// Returns Fiscal entities for a bairro parent code, through the cache helper.
        /// </summary>
        public IEnumerable<Fiscal> CarregarVinculacao_Bairro_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_Bairro_Fiscal(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Fiscal>();
            }
        }
    
        /// <summary>
        /// Loads the task grid for one company through the cache helper.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarTarefas(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarTarefas(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<GridTarefa>();
            }
        }

        /// <summary>
        /// Both dates are forwarded unchanged; nothing here checks that dataInicial precedes
        /// dataFinal.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarTarefasPorPeriodo(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                return this._servicoComumCache.CarregarTarefasPorPeriodo(codigoEmpresa, dataInicial, dataFinal);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<GridTarefa>();
            }
        }

        /// <summary>
        /// Same signature and fallback as CarregarTarefasPorPeriodo but forwarded to a different
        /// cache helper method.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarTarefasPorPeriodoFim(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                return this._servicoComumCache.CarregarTarefasPorPeriodoFim(codigoEmpresa, dataInicial, dataFinal);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<GridTarefa>();
            }
        }

        /// <summary>
        /// No try/catch: an exception from the cache helper, or the NullReferenceException after
        /// Dispose, reaches the caller instead of becoming null.
        /// </summary>
        public Tarefa CarregarTarefa(int codigoTarefa)
        {
            return _servicoComumCache.CarregarTarefa(codigoTarefa);
        }

        /// <summary>
        /// Parameter order is bairro first, then company, and the result type is DemandaEdicao
        /// rather than the grid type.
        /// </summary>
        public IEnumerable<DemandaEdicao> CarregarDemandasPorBairro(int codigoBairro, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarDemandasPorBairro(codigoBairro, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<DemandaEdicao>();
            }
        }

        /// <summary>
        /// Takes only the bairro code, with no company, and reads through the BD helper.
        /// </summary>
        public IEnumerable<Tarefa> CarregarTarefasPorBairro(int codigoBairro)
        {
            try
            {
                return this._servicoComumBD.CarregarTarefasPorBairro(codigoBairro);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Tarefa>();
            }
        }

        /// <summary>
        /// The bairro list is passed as received, null included, together with a single region
        /// code.
        /// </summary>
        public IEnumerable<Tarefa> CarregarTarefasPorBairros(List<int> codigoBairro, int codigoRegiao)
        {
            try
            {
                return this._servicoComumBD.CarregarTarefasPorBairros(codigoBairro, codigoRegiao);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Tarefa>();
            }
        }

        /// <summary>
        /// Task photos come from the BD helper, scoped by task and company.
        /// </summary>
        public IEnumerable<TarefaApontamentoFoto> CarregarFotosTarefa(int codigoTarefa, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumBD.CarregarFotosTarefa(codigoTarefa, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<TarefaApontamentoFoto>();
            }
        }

        /// <summary>
        /// Report rows for the listed demand codes; the list is forwarded without checks for null,
        /// empty or duplicate entries.
        /// </summary>
        public IEnumerable<Demanda> CarregarRelatorioDemandas(List<int> listaDemandas)
        {
            try
            {
                return this._servicoComumBD.CarregarRelatorioDemandas(listaDemandas);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Demanda>();
            }
        }

        /// <summary>
        /// Returns null on failure, the same value a caller would see for a user the helper did not
        /// find.
        /// </summary>
        public Usuario CarregarUsuarioPorCodigo(int codigoUsuario)
        {
            try
            {
                return this._servicoComumBD.CarregarUsuarioPorCodigo(codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Company logo from the BD helper; null on failure.
        /// </summary>
        public LogotipoEmpresa CarregarLogotipoEmpresa(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumBD.CarregarLogotipoEmpresa(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Excel report rows, going through the cache helper with the company code and the demand
        /// list.
        /// </summary>
        public IEnumerable<RelatorioDemandaExcel> CarregarRelatorioDemandasExcel(int codigoEmpresa, List<int> listaDemandas)
        {
            try
            {
                return this._servicoComumCache.CarregarRelatorioDemandasExcel(codigoEmpresa, listaDemandas);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<RelatorioDemandaExcel>();
            }
        }

        /// <summary>
        /// This overload takes a setor code and returns a single TarefaApontamentos object, null on
        /// failure.
        /// </summary>
        public TarefaApontamentos CarregarApontamentosTarefa(int codigoTarefa, int codigoSetor)
        {
            try
            {
                return this._servicoComumBD.CarregarApontamentosTarefa(codigoTarefa, codigoSetor);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// This overload takes only the task code and returns a List, empty on failure.
        /// </summary>
        public List<TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa)
        {
            try
            {
                return this._servicoComumBD.CarregarApontamentosTarefa(codigoTarefa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<TarefaApontamento>();
            }
        }

        /// <summary>
        /// Change history for a task through the cache helper; it shares its result type with the
        /// demand history below.
        /// </summary>
        public List<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesTarefa(int codigoTarefa, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarHistoricoAlteracoesTarefa(codigoTarefa, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<HistoricoAlteracoesDemandaTarefa>();
            }
        }

        /// <summary>
        /// Same result type as the task history, keyed by demand and company.
        /// </summary>
        public List<HistoricoAlteracoesDemandaTarefa> CarregarHistoricoAlteracoesDemanda(int codigoDemanda, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarHistoricoAlteracoesDemanda(codigoDemanda, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<HistoricoAlteracoesDemandaTarefa>();
            }
        }

        /// <summary>
        /// Task report rows for the listed codes, read from the BD helper.
        /// </summary>
        public IEnumerable<Tarefa> RelatorioTarefa(List<int> listaTarefas)
        {
            try
            {
                return this._servicoComumBD.RelatorioTarefa(listaTarefas);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Tarefa>();
            }
        }

        /// <summary>
        /// Takes no company filter and returns an empty list on failure.
        /// </summary>
        public IEnumerable<Empresa> CarregarEmpresas()
        {
            try
            {
                return this._servicoComumCache.CarregarEmpresas();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Empresa>();
            }
        }

        /// <summary>
        /// Returns false on any exception, so a failed lookup reads the same as a company without
        /// configuration.
        /// </summary>
        public bool TemConfiguracaoEmpresa(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.TemConfiguracaoEmpresa(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }        
        }

        /// <summary>
        /// Excel task report through the cache helper.
        /// </summary>
        public IEnumerable<RelatorioTarefaExcel> CarregarRelatorioTarefaExcel(int codigoEmpresa, List<int> listaTarefas)
        {
            try
            {
                return this._servicoComumCache.CarregarRelatorioTarefaExcel(codigoEmpresa, listaTarefas);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<RelatorioTarefaExcel>();
            }
        }

        /// <summary>
        /// Despite loading users, the result is typed as the aliased Fiscal entity.
        /// </summary>
        public IEnumerable<Fiscal> CarregarUsuarioPorEmpresa(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumBD.CarregarUsuarioPorEmpresa(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Fiscal>();
            }
        }

        /// <summary>
        /// Vehicles of one company, read from the BD helper.
        /// </summary>
        public IEnumerable<Veiculo> CarregarVeiculosEmpresa(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumBD.CarregarVeiculosEmpresa(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Veiculo>();
            }
        }

        /// <summary>
        /// Looks up a FormaColeta by group code; null on failure.
        /// </summary>
        public FormaColeta CarregarFormaPorEntidade(int codigoGrupo)
        {
            try
            {
                return this._servicoComumBD.CarregarFormaPorEntidade(codigoGrupo);   
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Last position and status for one vehicle; null on failure.
        /// </summary>
        public VeiculoPosicao CarregarVeiculoUltimaPosicaoStatus(int codigoVeiculo)
        {
            try
            {
                return this._servicoComumBD.CarregarVeiculoUltimaPosicaoStatus(codigoVeiculo);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Icon for a vehicle type code; null on failure.
        /// </summary>
        public VeiculoIcone CarregarIconeVeiculo(int codigoTipo)
        {
            try
            {
                return this._servicoComumBD.CarregarIconeVeiculo(codigoTipo);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Batch counterpart of CarregarVeiculoUltimaPosicaoStatus; the vehicle list is forwarded
        /// unchanged.
        /// </summary>
        public IEnumerable<VeiculoPosicao> CarregarUltimaPosicaoListaVeiculos(List<int> listaVeiculos)
        {
            try
            {
                return this._servicoComumBD.CarregarUltimaPosicaoListaVeiculos(listaVeiculos);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<VeiculoPosicao>();
            }
        }

        /// <summary>
        /// Returns nothing and only logs failures, so a caller has no way to learn that the refresh
        /// failed.
        /// </summary>
        public void AtualizarCacheDemandaTarefa()
        {
            try
            {
                this._servicoComumCache.AtualizarCacheDemandaTarefa();
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// The result type is written out in full because its namespace is not among the imports.
        /// </summary>
        public IEnumerable<Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro> CarregarNivelAcesso(int codigoEmpresa, int codigoUsuario)
        {
            try
            {
                return this._servicoComumCache.CarregarNivelAcesso(codigoEmpresa, codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Contexto.DemandaTarefa.ObjetoValor.ControleAcesso.NivelAcessoBairro>();
            }
        }

        /// <summary>
        /// Batch counterpart of CarregarFormaPorEntidade, returning an empty list on failure.
        /// </summary>
        public IEnumerable<FormaColeta> CarregarListaFormasPorEntidades(List<int> listaCodigos)
        {
            try
            {
                return this._servicoComumBD.CarregarListaFormasPorEntidades(listaCodigos);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<FormaColeta>();
            }
        }

        /// <summary>
        /// The nullable quantidade is forwarded as is; what a null means is left to the BD helper.
        /// </summary>
        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculo(int codigoVeiculo, DateTime dataBusca, int? quantidade)
        {
            try
            {
                return this._servicoComumBD.CarregarHistoricoVeiculo(codigoVeiculo, dataBusca, quantidade);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<RastreamentoHistorico>();
            }
        }

        /// <summary>
        /// The TipoForma value is forwarded alongside the group code, and results come back as
        /// DemandaEdicao.
        /// </summary>
        public IEnumerable<DemandaEdicao> CarregarDemandasPorEntidade(int codigoGrupo, TipoForma tipoForma, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarDemandasPorEntidade(codigoGrupo, tipoForma, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<DemandaEdicao>();
            }
        }

        /// <summary>
        /// Same inputs as CarregarDemandasPorEntidade but yields TarefaOV objects.
        /// </summary>
        public IEnumerable<TarefaOV> CarregarTarefasPorEntidade(int codigoGrupo, TipoForma tipoForma, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarTarefasPorEntidade(codigoGrupo, tipoForma, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<TarefaOV>();
            }
        }

        /// <summary>
        /// Takes no parameters and returns the FiscalDadoApoioHash entries from the cache helper,
        /// or an empty list if it throws.
        /// </summary>
        public List<FiscalDadoApoioHash> RefazerHashsUsuariosPorDadosDeApoio()
        {
            try
            {
                return this._servicoComumCache.RefazerHashsUsuariosPorDadosDeApoio();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<FiscalDadoApoioHash>();
            }
        }

        /// <summary>
        /// Support data for a user in a company; null on failure. The V2 variant further down is a
        /// separate method with its own result type.
        /// </summary>
        public DadosApoio CarregarDadosDeApoio(int codigoEmpresa, int codigoUsuario)
        {
            try
            {
                return this._servicoComumCache.CarregarDadosDeApoio(codigoEmpresa, codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// The code list comes before the company here, the reverse of
        /// CarregarGridDemandaPorCodigos below.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandasPorCodigo(List<int> listaCodigos, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarDemandasPorCodigo(listaCodigos, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<GridDemanda>();
            }
        }

        /// <summary>
        /// The same ordering applies: codes first, then company.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarTarefasPorCodigo(List<int> listaCodigos, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarTarefasPorCodigo(listaCodigos, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<GridTarefa>();
            }
        }

        /// <summary>
        /// Looks up a device registration by fiscal code; null on failure.
        /// </summary>
        public RegistroDispositivoFiscolApp CarregarRegistroDispositivoPorSessaoFiscal(int codigoFiscal)
        {
            try
            {
                return this._servicoComumCache.CarregarRegistroDispositivoPorSessaoFiscal(codigoFiscal);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// The registration id string is forwarded without checks for null or empty.
        /// </summary>
        public IEnumerable<Contexto.DemandaTarefa.Entidades.FiscolApp.FiscolAppSessao> CarregarSessoesPorRegistrationId(string registrationId)
        {
            try
            {
                return this._servicoComumCache.CarregarSessoesPorRegistrationId(registrationId);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Contexto.DemandaTarefa.Entidades.FiscolApp.FiscolAppSessao>();
            }
        }

        /// <summary>
        /// Quantitative apontamentos for a demand, returning an empty list on failure.
        /// </summary>
        public IEnumerable<ApontamentoQuantitativoDemanda> CarregarApontamentosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarApontamentosDemanda(codigoDemanda, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<ApontamentoQuantitativoDemanda>();
            }
        }

        /// <summary>
        /// Single-row counterpart of CarregarTarefasPorCodigo; returns null on failure instead of
        /// an empty list.
        /// </summary>
        public GridTarefa CarregarGridTarefaPorCodigo(int codigoTarefa, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarGridTarefaPorCodigo(codigoTarefa, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Single demand grid row; null on failure.
        /// </summary>
        public GridDemanda CarregarGridDemandaPorCodigo(int codigoDemanda, int codigoEmpresa)
        {
            try
            {
                return this._servicoComumCache.CarregarGridDemandaPorCodigo(codigoDemanda, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// System users for a company, read from the BD helper.
        /// </summary>
        public IEnumerable<Usuario> CarregarUsuariosSistemaPorEmpresa(int codigoEmpresa)
        {
            try
            {
                return this._servicoComumBD.CarregarUsuariosSistemaPorEmpresa(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Usuario>();
            }
        }

        /// <summary>
        /// Filters by opening date; the date pair is forwarded unchanged.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandasPorDataAbertura(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                return this._servicoComumCache.CarregarDemandasPorDataAbertura(codigoEmpresa, dataInicial, dataFinal);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<GridDemanda>();
            }
        }

        /// <summary>
        /// Filters by end date, mirroring CarregarDemandasPorDataAbertura.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarDemandasPorDataTermino(int codigoEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            try
            {
                return this._servicoComumCache.CarregarDemandasPorDataTermino(codigoEmpresa, dataInicial, dataFinal);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<GridDemanda>();
            }
        }

        /// <summary>
        /// No try/catch, so exceptions reach the caller, as with CarregarTarefa.
        /// </summary>
        public Demanda CarregarDemanda(int codigoDemanda)
        {
            return this._servicoComumCache.CarregarDemanda(codigoDemanda);
        }

        /// <summary>
        /// Company comes first and the code list second, unlike CarregarDemandasPorCodigo.
        /// </summary>
        public IEnumerable<GridDemanda> CarregarGridDemandaPorCodigos(int codigoEmpresa, List<int> codigosDemandas)
        {
            try
            {
                return this._servicoComumCache.CarregarGridDemandaPorCodigos(codigoEmpresa, codigosDemandas);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<GridDemanda>();
            }
        }

        /// <summary>
        /// Same argument order as CarregarGridDemandaPorCodigos.
        /// </summary>
        public IEnumerable<GridTarefa> CarregarGridTarefaPorCodigos(int codigoEmpresa, List<int> codigosTarefas)
        {
            try
            {
                return this._servicoComumCache.CarregarGridTarefaPorCodigos(codigoEmpresa, codigosTarefas);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<GridTarefa>();
            }
        }

        /// <summary>
        /// Same inputs as CarregarDadosDeApoio but returns DadosApoioV2; null on failure.
        /// </summary>
        public DadosApoioV2 CarregarDadosDeApoioV2(int codigoEmpresa, int codigoUsuario)
        {
            try
            {
                return _servicoComumCache.CarregarDadosDeApoioV2(codigoEmpresa, codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Returns a string for the matricula, with null on failure.
        /// </summary>
        public string CarregarColaboradorPorMatricula(string matricula, int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarColaboradorPorMatricula(matricula, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }
        /// <summary>
        /// Reads straight from the BD helper with no try/catch, so errors propagate.
        /// </summary>
        public IEnumerable<Colaborador> CarregarTabelaVerticalColaborador(int codigoEmpresa)
        {
            return _servicoComumBD.CarregarTabelaVerticalColaborador(codigoEmpresa);
        }

        /// <summary>
        /// Measures for a company through the cache helper.
        /// </summary>
        public IEnumerable<Medidas> CarregarMedidasEmCache(int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarMedidasEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Medidas>();
            }
        }

        /// <summary>
        /// Keyed only by demand code, with no company argument.
        /// </summary>
        public IEnumerable<ColaboradoresRelatorioDemanda> CarregarColaboradoresDemanda(int codigoDemanda)
        {
            try
            {
                return _servicoComumCache.CarregarColaboradoresDemanda(codigoDemanda);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<ColaboradoresRelatorioDemanda>();
            }
        }

        /// <summary>
        /// Typed link loader for measures under a service type, following the same pattern as the
        /// other typed link loaders.
        /// </summary>
        public IEnumerable<Medidas> CarregarVinculacao_TipoServico_Medidas(int codigoEmpresa, int codigoGrupoPai)
        {
            try
            {
                return this._servicoComumCache.CarregarVinculacao_TipoServico_Medidas(codigoEmpresa, codigoGrupoPai);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Medidas>();
            }
        }


        /// <summary>
        /// Collaborators for a company through the cache helper.
        /// </summary>
        public IEnumerable<Colaborador> CarregarColaboradorEmCache(int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarColaboradorEmCache(codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<Colaborador>();
            }
        }

        /// <summary>
        /// Task counterpart of CarregarColaboradoresDemanda, but this one also takes the company
        /// code.
        /// </summary>
        public IEnumerable<ColaboradoresRelatorioTarefa> CarregarColaboradoresTarefa(int codigoTarefa, int codigoEmpresa)
        {
            try
            {
                return _servicoComumCache.CarregarColaboradoresTarefa(codigoTarefa, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return new List<ColaboradoresRelatorioTarefa>();
            }
        }

        #endregion
    }
}
