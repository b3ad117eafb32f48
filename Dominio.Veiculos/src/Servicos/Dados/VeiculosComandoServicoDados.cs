/*
 * Exposes the vehicle command data operations through one entry point, which builds two
 * collaborators from its injected dependencies and routes each call to one of them. Filter and
 * video calls go directly to the database service. Alarm handling and editing go through the event
 * service, which wraps that same database service, so both work over one context. Exceptions from
 * the filter and alarm calls are logged and returned to the caller as false or null, and Dispose
 * releases both collaborators.
 */
using AutoMapper;
using Contexto.Veiculos.DB;
using Contexto.Veiculos.Entidades;
using Dominio.Geral.Especificacoes;
using Dominio.Veiculos.Comandos;
using Dominio.Veiculos.Contratos.Dados;
using Dominio.Veiculos.Especificacao;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using Dalnolia.Infra.RabbitMQ.interfaces;




namespace Dominio.Veiculos.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class VeiculosComandoServicoDados : IVeiculosComandoServicoDados
    {
        private IContextoComandoDominio<ContextoVeiculos> _contexto;
        private IRepositoryDapper _repositoryDapper;
        private ICache _cache;
        private VeiculosComandoServicoDadosBD _servicoComumBD;
        private VeiculosComandoServicoDadosEventos _servicoComumEventos;

        public VeiculosComandoServicoDados(IContextoComandoDominio<ContextoVeiculos> contexto,
                                        IRepositoryDapper repositoryDapper,
                                        ICache cache,
                                        IConnectionRabbitMQ connection)
        {
            _repositoryDapper = repositoryDapper;
            _contexto = contexto;
            _cache = cache;
            // The database service has to be built first, because the event service receives it as
            // the inner service it delegates to.
            _servicoComumBD = new VeiculosComandoServicoDadosBD(_contexto, _repositoryDapper);
            _servicoComumEventos = new VeiculosComandoServicoDadosEventos(_servicoComumBD, connection);
        }

        public bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando)
        {
            try
            {
                return _servicoComumBD.ManterFiltroUsuarioVeiculo(filtroComando);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                // False here can mean a command rejected by the database layer or a logged
                // exception, and the caller cannot tell which.
                return false;
            }
        }

        public IEnumerable<VeiculoAlarme> TratarAlarmeVeiculo(TratarAlarmeComando tratarAlarme)
        {
            try
            {
                // The call goes through the event layer so that each alarm the database layer
                // updates is also published.
                return _servicoComumEventos.TratarAlarmeVeiculo(tratarAlarme);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }

        }

        public IEnumerable<VeiculoAlarme> EditarAlarmeVeiculo(EditarAlarmeComando editarAlarme)
        {
            try
            {
                return _servicoComumEventos.EditarAlarmeVeiculo(editarAlarme);
            }
            catch (Exception ex)
            {
                InfraEstrutura.Logger.Error(ex);
                return null;
            }
        }

        public void Dispose()
        {
            // Disposing the database service releases the shared context, while the event service
            // releases only its publisher, so both calls are needed.
            _servicoComumBD.Dispose();
            _servicoComumEventos.Dispose();
        }

        public void ManterVideo(VeiculoAlarmeVideoComando veiculoAlarmeVideo)
        {
            // Unlike the other operations, exceptions here are not caught and reach the caller.
            _servicoComumBD.ManterVideo(veiculoAlarmeVideo);
        }
    }
}
