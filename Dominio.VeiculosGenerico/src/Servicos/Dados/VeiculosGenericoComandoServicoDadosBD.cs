/*
 * Sends each vehicle command over the injected command bus and unpacks the typed response. Every
 * method passes its command to EnviarComandoGenerico and converts the result with an as cast to
 * the RespostaComandoGenerico type it expects, returning either the success flag or the Resposta
 * list.
 */
using System;
using Dominio.VeiculosGenerico.Contratos.Dados;
using System.Collections.Generic;
using InfraEstrutura.Geral;
using Contexto.VeiculosGenerico.Entidades;
using Contexto.VeiculosGenerico.DB;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral.CQRS.Comando;
using Dominio.VeiculosGenerico.Especificacao.Comandos;
using InfraEstrutura.Geral.Dominio.Contexto;
using AutoMapper;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    /// <summary>
    /// Classe que implementa todos os serviços do contrato IVeiculosGenericoComandoServicoDados.
    /// </summary>
    public class VeiculosGenericoComandoServicoDadosBD : IVeiculosGenericoComandoServicoDados
    {
        private IBarramentoComando _barramentoComando;

        private IConsultaEntidadesDominioServico<ContextoVeiculosGenerico> _servicoComandoBD;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="VeiculosGenericoComandoServicoDadosBD"/>.
        /// </summary>
        public VeiculosGenericoComandoServicoDadosBD(IConsultaEntidadesDominioServico<ContextoVeiculosGenerico> servicoBD, IBarramentoComando barramento)
        {
            _barramentoComando = barramento;
            _servicoComandoBD = servicoBD;

            // The maps are registered on AutoMapper's static Mapper, so they apply process-wide
            // and are registered again each time an instance is built.
            Mapper.CreateMap<EditarAlarmeComando, VeiculoAlarme>();
            Mapper.CreateMap<VeiculoAlarme, VeiculoAlarme>();
        }

        public void Dispose()
        {
            // Disposes the injected bus, so the bus is treated as owned by this instance; the cast
            // throws InvalidCastException if the bus does not implement IDisposable.
            if (_barramentoComando != null)
                ((IDisposable)_barramentoComando).Dispose();
        }


        public bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando)
        {
            // If the bus returns anything other than a RespostaComandoGenerico<object>, the as
            // cast yields null and reading IsSucesso throws NullReferenceException, which the
            // outer service logs and maps to false.
            var respComando = _barramentoComando.EnviarComandoGenerico<FiltroUsuarioVeiculoComando>(filtroComando) as RespostaComandoGenerico<object>;
            return Convert.ToBoolean(respComando.IsSucesso);
        }

        public IEnumerable<VeiculoAlarme> TratarAlarmeVeiculo(TratarAlarmeComando comando)
        {
            var respComando = _barramentoComando.EnviarComandoGenerico<TratarAlarmeComando>(comando) as RespostaComandoGenerico<IEnumerable<VeiculoAlarme>>;
            return respComando.Resposta;
        }

        public IEnumerable<VeiculoAlarme> EditarAlarmeVeiculo(EditarAlarmeComando comando)
        {
            // This cast expects List<VeiculoAlarme> as the type argument, while
            // TratarAlarmeVeiculo expects IEnumerable<VeiculoAlarme>; a response of another type
            // makes the cast yield null and the next line throw.
            var respComando = _barramentoComando.EnviarComandoGenerico<EditarAlarmeComando>(comando) as RespostaComandoGenerico<List<VeiculoAlarme>>;
            return respComando.Resposta;
        }

        public bool LogarNotificacaoAlarme(LogarNotificacaoAlarmeComando notificacaoAlarmeComando)
        {
            var respComando = _barramentoComando.EnviarComandoGenerico<LogarNotificacaoAlarmeComando>(notificacaoAlarmeComando) as RespostaComandoGenerico<object>;
            return respComando.IsSucesso;
        }
    }
}
