/*
 * Answers the read queries for sectors, vehicles, periodic positions, linked operations, tracking
 * history and user settings. It routes each call either to a cache layer or straight to a database
 * layer. The constructor builds SetoresShapeConsultaServicoDadosBD over the database service and
 * passes that same object to SetoresShapeConsultaServicoDadosCache, so both layers share one
 * database-layer instance. CarregarHistoricoVeiculo skips both layers and queries the raw database
 * service with OData. Every method logs any exception and returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using Contexto.SetoresShape.DB;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Contratos.Aplicacao;
using Dominio.SetoresShape.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Dominio.Contexto.Interfaces;
using System.Web.Http.OData.Query;

namespace Dominio.SetoresShape.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class SetoresShapeConsultaServicoDados : ISetoresShapeConsultaServicoDados
    {
        IConsultaEntidadesDominioServico<ContextoSetoresShape> _servicoBD = null;
        ICache _cache = null;

        /// <summary>
        /// Direct database layer, used by the lookups that take a user, vehicle or OData filter and
        /// are not served through the cache layer.
        /// </summary>
        SetoresShapeConsultaServicoDadosBD _servicoComumBD = null;
        /// <summary>
        /// Cache layer, wrapping the database layer above. It serves the broad lists and a few
        /// keyed lookups.
        /// </summary>
        SetoresShapeConsultaServicoDadosCache _servicoComumCache = null;

        public SetoresShapeConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoSetoresShape> servicoBD, ICache cache)
        {
            this._servicoBD = servicoBD;
            this._cache = cache;
            this._servicoComumBD = new SetoresShapeConsultaServicoDadosBD(this._servicoBD);
            // The database layer must be created before this line, because the cache layer is
            // constructed around it.
            this._servicoComumCache = new SetoresShapeConsultaServicoDadosCache(this._servicoComumBD, this._cache);
        }

        public IEnumerable<Contexto.SetoresShape.Entidades.Setor> CarregarSetoresAreasECoordenadas()
        {
            try
            {
                return this._servicoComumCache.CarregarSetoresAreasECoordenadas();
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                // A null result means an error was logged. Whatever the cache layer returns,
                // including an empty sequence, is passed back as is.
                return null;
            }
        }

        public IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid()
        {
            try
            {
                return this._servicoComumCache.CarregarVeiculosParaGrid();
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos()
        {
            try
            {
                return this._servicoComumCache.CarregarUltimosPeriodicos();
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public IEnumerable<OperacaoVinculadaVeiculo> CarregarOperacoesVinculadasVeiculos()
        {
            try
            {
                return this._servicoComumCache.CarregarOperacoesVinculadasVeiculos();
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public ConfiguracaoMarker CarregarConfiguracaoMarkerUsuario(int codigoUsuario, int codigoEmpresa)
        {
            try
            {
                // Read from the database layer on every call, not through the cache layer.
                return this._servicoComumBD.CarregarConfiguracaoMarkerUsuario(codigoUsuario, codigoEmpresa);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public UsuarioConfiguracao CarregarConfiguracaoUsuario(int codigoEmpresa)
        {
            try
            {
                // Unlike the marker settings above, this per-company lookup goes through the cache
                // layer.
                return this._servicoComumCache.CarregarConfiguracaoUsuario(codigoEmpresa);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions)
        {
            try
            {
                // The OData options are handed to the database layer unchanged, for it to apply.
                return this._servicoComumBD.CarregarTiposVeiculos(queryOptions);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public VeiculoItemGrid CarregarVeiculosParaGridDetalhes(int codigoVeiculo)
        {
            try
            {
                // Single-vehicle details come from the database layer, while the full grid list
                // comes through the cache layer.
                return this._servicoComumBD.CarregarVeiculosParaGridDetalhes(codigoVeiculo);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public IEnumerable<RastreamentoHistorico> CarregarRastreamentoHistoricoPorMetros(int metros, int codigoVeiculo, double distancia = 0, int fator = 2, DateTime? dataHora = null, DateTime? dataHoraMax = null, RastreamentoHistorico rhLast = null)
        {
            try
            {
                return this._servicoComumCache.CarregarRastreamentoHistoricoPorMetros(metros, codigoVeiculo, 0, 2, null, null, null);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculo(ODataQueryOptions queryOptions)
        {
            try
            {
                // Bypasses both layers: the OData query runs directly against the database
                // service, never touching the cache layer.
                return this._servicoBD.CarregarPorODataQuery<RastreamentoHistorico>(queryOptions);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public IEnumerable<GrupoControleVeiculo> CarregarGruposControleVeiculos()
        {
            try
            {
                // Vehicle control groups are served through the cache layer, like the other broad
                // lists.
                return this._servicoComumCache.CarregarGruposControleVeiculos();
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }

        public IEnumerable<TipoVeiculo> CarregarTiposVeiculosConfiguracaoUsuario(int codigoEmpresa)
        {
            try
            {
                // Per-company vehicle types are read from the database layer, not the cache layer,
                // each time this is called.
                return this._servicoComumBD.CarregarTiposVeiculosConfiguracaoUsuario(codigoEmpresa);
            }
            catch (Exception erro)
            {
                Logger.Error(erro);
                return null;
            }
        }


    }
}
