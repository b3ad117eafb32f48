/*
 * Exposes terminal-related lookups (line descriptions, active panels, vehicles, terminal
 * identifiers, platform distances, inactive FCVs) by passing each call to a cache-backed service
 * layered over a database-backed one. The constructor builds that chain once, and every public
 * query then goes through the cache layer. Each delegating method catches any exception, logs it
 * with Logger.Error and returns null, so a caller gets null both on failure and whenever the inner
 * layer itself returns null.
 */
using System;
using System.Collections.Generic;
using Contexto.Terminais.DB;
using Dominio.Comum.Contratos.Dados;
using Dominio.Terminais.Contratos.Dados;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Terminais.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class TerminaisConsultaServicoTerminais : ITerminaisConsultaServicoTerminais
    {
        #region atributos
        /// <summary>
        /// Outer layer that every query passes through; it is the cache service, so reads can be
        /// answered without reaching the database.
        /// </summary>
        private readonly ITerminaisConsultaServicoTerminais _servico;
        /// <summary>
        /// Database service kept as the cache's inner source; no method here calls it directly.
        /// </summary>
        private readonly ITerminaisConsultaServicoTerminais _servicoBD;
        #endregion
        #region construtores
        public TerminaisConsultaServicoTerminais(IConsultaEntidadesDominioServico<ContextoTerminais> servicoBD, ICache cache, IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper)
        {
            
            // Must be built before the cache service on the next line, because the cache receives
            // this instance as the source it wraps.
            _servicoBD = new TerminaisConsultaServicoTerminaisBD(servicoBD, servicoComum, repositoryDapper);
            _servico = new TerminaisConsultaServicoTerminaisCache(_servicoBD, cache);
        }
        #endregion
        #region metodos
        public LinhaModelTerminais CarregarDescricaoLinha(string identificadorLinha)
        {
            try
            {
                return _servico.CarregarDescricaoLinha(identificadorLinha);
            }
            catch (Exception e)
            {
                // Exceptions are swallowed after logging, so a failed lookup and a missing
                // description both reach the caller as null.
                Logger.Error(e);
                return null;
            }
        }

        public List<PainelAtivo> CarregarPaineisAtivos()
        {
            try
            {
                // A null result can mean an error was logged, so callers cannot tell it apart from
                // a lookup that found nothing.
                return _servico.CarregarPaineisAtivos();
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public VeiculoCadeirante CarregarVeiculo(int codigoVeiculo)
        {
            try
            {
                // codigoVeiculo is forwarded unchanged; any check on it happens in the inner
                // layers.
                return _servico.CarregarVeiculo(codigoVeiculo);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public void Dispose()
        {
            // Only the cache layer is disposed here; _servicoBD gets no Dispose call of its own
            // from this class.
            if (this._servico != null) this._servico.Dispose();
        }

        public string CarregarIdentificadorTerminal(int codigoGrupoEntidade)
        {
            try
            {
                return _servico.CarregarIdentificadorTerminal(codigoGrupoEntidade);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        /// <summary>
        ///Método não usado.
        /// </summary>
        public List<ObjetoValor.Terminais> CarregarTerminais()
        {
            return null;
        }

        /// <summary>
        ///Método não usado.
        /// </summary>
        public LinhaTerminalHub CarregarLinhaTerminal(List<ObjetoValor.Terminais> terminais, int codigoLinhaTerminal)
        {
            return null;
        }

        public List<ObjetoValor.Terminais> CarregarIdentificadorTerminalLista(List<int> codigoGrupoEntidade)
        {
            try
            {
                // The list of group codes is forwarded as given, so an empty or null list is
                // handled by the inner layers, not here.
                return _servico.CarregarIdentificadorTerminalLista(codigoGrupoEntidade);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public VeiculoCadeirante CarregarVeiculoFcv(int codigoFCV)
        {
            try
            {
                return _servico.CarregarVeiculoFcv(codigoFCV);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }


        }

        public PlataformaDistanciaTerminal CarregarPlataformaDistancia(int cdGrupoEnlaceAtual, int cdGrupoProximoEnlace, int? codigoLinha)
        {
            try
            {
                // codigoLinha may be null and is passed on as null rather than replaced with a
                // default.
                return _servico.CarregarPlataformaDistancia(cdGrupoEnlaceAtual, cdGrupoProximoEnlace, codigoLinha);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public IEnumerable<FcvInativa> CarregarFcvInativasTerminais(int tempoLimite)
        {
            try
            {
                // tempoLimite is forwarded without any range check; if an error occurs, null is
                // returned instead of an empty sequence.
                return _servico.CarregarFcvInativasTerminais(tempoLimite);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public LinhaModelTerminais CarregarDescricaoLinhaPorEmpresa(string identificadorLinha, int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarDescricaoLinhaPorEmpresa(identificadorLinha, codigoEmpresa);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        public string CarregarTerminal(string codigo)
        {
            try
            {
                // Same pattern as the other lookups: delegate to the cache layer, and on any
                // exception log it and return null.
                return _servico.CarregarTerminal(codigo);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return null;
            }
        }

        #endregion
    }
}
