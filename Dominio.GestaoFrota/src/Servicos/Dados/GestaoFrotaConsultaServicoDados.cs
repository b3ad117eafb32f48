/*
 * Reads fleet-management data: line-table journeys with their seven weekday vehicles, the vehicles
 * a user can see, and the swaps recorded for a date. Calls run from the outer class to the cache
 * class, then to the BD class, then to the query service. The outer class turns any exception into
 * a logged null, and the cache class forwards each call unchanged. The BD class builds a
 * GestaoFrotaEspecificacao and loads entities with the listed navigations included.
 */
using Contexto.Operacao.DB;
using Contexto.Operacao.Entidades;
using Dominio.GestaoFrota.Contratos.Dados;
using Dominio.GestaoFrota.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.GestaoFrota.Servicos.Dados
{
    /// <summary>
    /// Query-side entry point. A null result from any method means an exception was logged, which
    /// callers must tell apart from an empty sequence.
    /// </summary>
    [ActiveClassUnityDados]
    public class GestaoFrotaConsultaServicoDados : IGestaoFrotaConsultaServicoDados, IGestaoFrotaConsultaServicoDadosBDCache
    {
        #region Objeto Global

        private IConsultaEntidadesDominioServico<ContextoOperacao> _servicoBD;
        private ICache _cache;

        private GestaoFrotaConsultaServicoDadosBD _ServicoComumBD;
        private GestaoFrotaConsultaServicoDadosCache _ServicoComumCache;
        #endregion

        #region Construtores

        public GestaoFrotaConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoOperacao> servicoBD, ICache cache)
        {
            _servicoBD = servicoBD;
            _cache = cache;
            // The cache layer wraps the BD layer, so the BD layer has to be built first.
            _ServicoComumBD = new GestaoFrotaConsultaServicoDadosBD(_servicoBD);
            _ServicoComumCache = new GestaoFrotaConsultaServicoDadosCache(_ServicoComumBD, _cache);
        }

        #endregion

        #region Métodos Públicos

        public IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasComVeiculos(int codigoUsuario)
        {
            try
            {
                return _ServicoComumCache.CarregarLinhasTabelasComVeiculos(codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        #endregion

        #region Destrutores

        /// <summary>
        /// The query service is disposed here, again through the cache layer (which disposes the BD
        /// layer), and once more through the BD layer directly.
        /// </summary>
        public void Dispose()
        {
            _servicoBD.Dispose();
            _ServicoComumCache.Dispose();
            _ServicoComumBD.Dispose();
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// codigoLinhaTabela is passed down unchanged and reaches the BD class as codigoJornada,
        /// where it is used as the journey code in the specification.
        /// </summary>
        public IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhaTabelaParaGestaoFrota(int codigoUsuario, int codigoLinhaTabela)
        {
            try
            {
                return _ServicoComumCache.CarregarLinhaTabelaParaGestaoFrota(codigoUsuario, codigoLinhaTabela);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<Veiculo> CarregarVeiculosDisponiveis(int codigoUsuario)
        {
            try
            {
                return _ServicoComumCache.CarregarVeiculosDisponiveis(codigoUsuario);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Returns the swaps recorded for dataReferencia, each with its Veiculo loaded.
        /// </summary>
        public IEnumerable<LinhaJornadaTrocaVeiculo> CarregarJornadasTrocasEfetuadas(DateTime dataReferencia)
        {
            try
            {
                return _ServicoComumCache.CarregarJornadasTrocasEfetuadas(dataReferencia);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
    }

    /// <summary>
    /// Builds each query from a GestaoFrotaEspecificacao factory and loads it through the query
    /// service, eager-loading the navigations that callers read.
    /// </summary>
    public class GestaoFrotaConsultaServicoDadosBD : IGestaoFrotaConsultaServicoDadosBDCache
    {
        #region Objeto Global

        private readonly IConsultaEntidadesDominioServico<ContextoOperacao> _servicoBD;

        #endregion

        #region Construtores
        public GestaoFrotaConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoOperacao> servicoBD)
        {
            _servicoBD = servicoBD;
        }
        #endregion

        #region Métodos Públicos

        public IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasComVeiculos(int codigoUsuario)
        {
            var especificacao = GestaoFrotaEspecificacao.CarregarLinhasTabelasJornadasPorCodigoUsuario(codigoUsuario);
            // All seven weekday vehicle navigations are included, so each journey row arrives with
            // its Monday-to-Sunday vehicles already loaded.
            return _servicoBD.CarregarPorEspecificacoes<LinhaTabelaJornadaTrocaVeiculo>(especificacao,
                    lt => lt.VeiculoSegunda,
                    lt => lt.VeiculoTerca,
                    lt => lt.VeiculoQuarta,
                    lt => lt.VeiculoQuinta,
                    lt => lt.VeiculoSexta,
                    lt => lt.VeiculoSabado,
                    lt => lt.VeiculoDomingo
                );
        }
        #endregion

        #region Destrutores

        public void Dispose()
        {
            _servicoBD.Dispose();
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Same includes as the per-user load, narrowed by the journey code as well.
        /// </summary>
        public IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhaTabelaParaGestaoFrota(int codigoUsuario, int codigoJornada)
        {
            var especificacao = GestaoFrotaEspecificacao.CarregarLinhasTabelasJornadasPorCodigoUsuarioEJornada(codigoUsuario, codigoJornada);
            return _servicoBD.CarregarPorEspecificacoes(especificacao,
                    lt => lt.VeiculoSegunda,
                    lt => lt.VeiculoTerca,
                    lt => lt.VeiculoQuarta,
                    lt => lt.VeiculoQuinta,
                    lt => lt.VeiculoSexta,
                    lt => lt.VeiculoSabado,
                    lt => lt.VeiculoDomingo
                );
        }

        public IEnumerable<Veiculo> CarregarVeiculosDisponiveis(int codigoUsuario)
        {
            var especificacao = GestaoFrotaEspecificacao.CarregarVeiculosPorVisibilidadeUsuarioEData(codigoUsuario);
            // Vehicles are reached through the user-vehicle link rows, so Veiculo must be included
            // for the projection below to have values.
            var veiculosUsuario = _servicoBD.CarregarPorEspecificacoes<VeiculosUsuario>(especificacao,
                v => v.Veiculo
            );

            // Select is deferred, so the projection to Veiculo runs when the caller enumerates the
            // result, after the outer class's try block has already returned.
            return veiculosUsuario.Select(v => v.Veiculo);
        }

        public IEnumerable<LinhaJornadaTrocaVeiculo> CarregarJornadasTrocasEfetuadas(DateTime dataReferencia)
        {
            var especificacao = GestaoFrotaEspecificacao.CarregarTrocasEfetuadas(dataReferencia);
            return _servicoBD.CarregarPorEspecificacoes<LinhaJornadaTrocaVeiculo>(especificacao,
                t => t.Veiculo
            );
        }
        #endregion
    }

    /// <summary>
    /// Has the same interface as the BD class and sits between it and the outer class. Each method
    /// and Dispose forward directly to the wrapped service.
    /// </summary>
    public class GestaoFrotaConsultaServicoDadosCache : IGestaoFrotaConsultaServicoDadosBDCache
    {
        #region Objeto Global

        private readonly ICache _cache;
        private readonly IGestaoFrotaConsultaServicoDadosBDCache _servico;
        #endregion

        #region Construtores
        public GestaoFrotaConsultaServicoDadosCache(IGestaoFrotaConsultaServicoDadosBDCache servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }
        #endregion

        #region Métodos Públicos

        public IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasComVeiculos(int codigoUsuario)
        {
            return _servico.CarregarLinhasTabelasComVeiculos(codigoUsuario);
        }
        #endregion

        #region Destrutores

        /// <summary>
        /// Disposing here reaches the BD layer and, through it, the shared query service.
        /// </summary>
        public void Dispose()
        {
            _servico.Dispose();
        }

        #endregion

        #region Métodos Públicos

        public IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhaTabelaParaGestaoFrota(int codigoUsuario, int codigoLinhaTabela)
        {
            return _servico.CarregarLinhaTabelaParaGestaoFrota(codigoUsuario, codigoLinhaTabela);
        }

        public IEnumerable<Veiculo> CarregarVeiculosDisponiveis(int codigoUsuario)
        {
            return _servico.CarregarVeiculosDisponiveis(codigoUsuario);
        }

        #endregion

        public IEnumerable<LinhaJornadaTrocaVeiculo> CarregarJornadasTrocasEfetuadas(DateTime dataReferencia)
        {
            return _servico.CarregarJornadasTrocasEfetuadas(dataReferencia);
        }
    }
}
