/*
 * Wraps another vehicle command data service and publishes messages after alarm handling. The
 * publisher is created on the vehicle exchange when the instance is built and is used by every
 * call until Dispose. For alarm handling, the inner service runs first, then each returned alarm
 * is mapped to an update object and sent as JSON. Editing only delegates to the inner service.
 */
using AutoMapper;
using Dominio.Veiculos.Comandos;
using Dominio.Veiculos.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using System;
using System.Collections.Generic;
using Contexto.Veiculos.Entidades;
using Dominio.Veiculos.ObjetoValor;
using Dalnolia.Infra.RabbitMQ.interfaces;




namespace Dominio.Veiculos.Servicos.Dados
{
    public class VeiculosComandoServicoDadosEventos : IVeiculosComandoServicoDados
    {
        private IVeiculosComandoServicoDados _servico;
        IPublishRabbitMQ prodVeiculo = null;

        public VeiculosComandoServicoDadosEventos(IVeiculosComandoServicoDados servico, IConnectionRabbitMQ connection)
        {
            _servico = servico;
            prodVeiculo = connection.CreatePublish(TipoMQ.VeiculoExchange.Descricao());

            Mapper.CreateMap<EditarAlarmeComando, AlarmeVeiculoAtualizacao>();
            Mapper.CreateMap<VeiculoAlarme, AlarmeVeiculoAtualizacao>();
        }

        public IEnumerable<VeiculoAlarme> TratarAlarmeVeiculo(TratarAlarmeComando comando)
        {
            var retorno = _servico.TratarAlarmeVeiculo(comando);

            // A null result publishes nothing and is returned unchanged; otherwise one message is
            // sent for each returned alarm.
            if (retorno != null)
            {
                foreach (var ret in retorno)
                {
                    var alarmeEvento = Mapper.Map<VeiculoAlarme, AlarmeVeiculoAtualizacao>(ret);
                    prodVeiculo.SendMessage(alarmeEvento.ToJson(), TipoEventoVeiculo.Alarme);
                }
                
            }

            return retorno;
        }

        public IEnumerable<VeiculoAlarme> EditarAlarmeVeiculo(EditarAlarmeComando comando)
        {
            return _servico.EditarAlarmeVeiculo(comando);
        }


        public bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            // Only the publisher is released here; this class does not dispose the inner service.
            prodVeiculo.Dispose();
        }

        public void ManterVideo(VeiculoAlarmeVideoComando veiculoAlarmeVideo)
        {
            throw new NotImplementedException();
        }
    }
}
