/*
 * Serves driver and call-up queries by forwarding each request to a database helper built in the
 * constructor. One OData query goes straight to the injected domain query service instead. Every
 * public query wraps its call in the same try/catch: an exception is logged and the method returns
 * null, so callers get null instead of an exception and must check for it. The constructor also
 * builds a cache helper on top of the database helper. Dispose releases the injected query
 * service, which both this class and the database helper were given.
 */
using Contexto.Motoristas.DB;
using Contexto.Motoristas.Entidades;
using Dominio.Comum.ObjetoValor;
using Dominio.Motoristas.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using System;
using System.Web.Http.OData.Query;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using Dominio.Comum.Contratos.Dados;
using InfraEstrutura.Geral.Dominio.Contexto;
using Dominio.Motoristas.Contratos.Dados;

namespace Dominio.Motoristas.Servicos.Dados
{
    [ActiveClassUnityDados()]
    public class MotoristaConsultaServidoDados : IMotoristaConsultaServidoDados
    {
        #region Propriedades privadas

        /// <summary>
        /// Injected query service; the same instance is handed to the database helper, so its
        /// lifetime ends for both when Dispose runs.
        /// </summary>
        IConsultaEntidadesDominioServico<ContextoMotoristas> _servicoBD;
        ICache _cache;

        MotoristaConsultaServidoDadosBD _servicoMotoristaBD;
        MotoristaConsultaServidoDadosCache _servicoMotoristaCache;

        #endregion

        #region Métodos Públicos

        public MotoristaConsultaServidoDados(IConsultaEntidadesDominioServico<ContextoMotoristas> servicoBD, ICache cache, IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _cache = cache;

            // The database helper must be created before the cache helper, because the cache
            // helper is constructed with it as its source.
            _servicoMotoristaBD = new MotoristaConsultaServidoDadosBD(_servicoBD, servicoComum, repositoryDapper);
            _servicoMotoristaCache = new MotoristaConsultaServidoDadosCache(_cache, _servicoMotoristaBD);
        }

        public IEnumerable<ConvocacaoMotoristaOV> CarregarConvocacoes(int codigoEmpresa, int codigousuario)
        {
            try
            {
                return _servicoMotoristaBD.CarregarConvocacoes(codigoEmpresa, codigousuario);
            }
            catch (Exception ex)
            {
                // Null is how failure is reported here, but it may also be what the helper itself
                // returned, so callers cannot tell the two cases apart.
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<ItemSelecionavel> CarregarTiposAlarmesMotorista(int codigoEmpresa)
        {
            try
            {
                return _servicoMotoristaBD.CarregarTiposAlarmesMotorista(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Disposes the shared query service and drops the cache reference, but leaves both helpers
        /// in place. Any later query would go through the disposed service, including
        /// CarregarConfiguracoesConvocacao, which calls it directly.
        /// </summary>
        public void Dispose()
        {
            _servicoBD.Dispose();
            _cache = null;
        }

        #endregion

        #region Métodos Públicos

        public IEnumerable<ConfiguracaoConvocacao> CarregarConfiguracoesConvocacao(ODataQueryOptions queryOptions)
        {
            try
            {
                // This is the only query that bypasses the database helper; it applies the
                // caller's OData options to ConfiguracaoConvocacao directly. Only exceptions
                // thrown while this call runs are caught. If the returned sequence is evaluated
                // lazily, errors raised while the caller enumerates it are not logged here.
                return _servicoBD.CarregarPorODataQuery<ConfiguracaoConvocacao>(queryOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public ConfiguracaoConvocacao CarregarConfiguracaoConvocacao(int codigoEmpresa)
        {
            try
            {
                return _servicoMotoristaBD.CarregarConfiguracaoConvocacao(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public ConvocacaoMotoristaOV CarregarConvocacao(int codigoConvocacao, int codigoEmpresa)
        {
            try
            {
                return _servicoMotoristaBD.CarregarConvocacao(codigoConvocacao, codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public GeralFiltroConvocacao CarregarConvocacoesFiltro(FiltroConvocacao filtro)
        {
            try
            {
                return _servicoMotoristaBD.CarregarConvocacoesFiltro(filtro);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<AlarmesConvocacaoOV> CarregarAlarmesConvocacao(int codigoConvocacao)
        {
            try
            {
                return _servicoMotoristaBD.CarregarAlarmesConvocacao(codigoConvocacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<AnexoConvocacao> CarregarAnexosConvocacao(int codigoConvocacao)
        {
            try
            {
                return _servicoMotoristaBD.CarregarAnexosConvocacao(codigoConvocacao);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<Empresa> CarregarEmpresas()
        {
            try
            {
                // Unlike the other queries, this one takes no company code, so the method itself
                // does not limit the result to one company.
                return _servicoMotoristaBD.CarregarEmpresas();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        #endregion
    }
}
