/*
 * Exposes the vehicle command operations behind one object that logs any exception and turns it
 * into a false or null result. The constructor builds a VeiculosGenericoComandoServicoDadosBD that
 * sends each command over the injected bus, then wraps it in a
 * VeiculosGenericoComandoServicoDadosEventos that forwards calls to it. Filter maintenance goes
 * straight to the BD object, while alarm handling, alarm editing and notification logging go
 * through the wrapper, and Dispose releases both.
 */
using System;
using Dominio.VeiculosGenerico.Contratos.Dados;
using System.Collections.Generic;
using InfraEstrutura.Geral;
using Contexto.VeiculosGenerico.Entidades;
using Contexto.VeiculosGenerico.DB;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.BarramentoComando.Contratos;
using Dominio.VeiculosGenerico.Especificacao.Comandos;
using InfraEstrutura;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    /// <summary>
    /// Classe que implementa todos os serviços do contrato IVeiculosGenericoComandoServicoDados.
    /// </summary>
    [ActiveClassUnityDados]
    public class VeiculosGenericoComandoServicoDados : IVeiculosGenericoComandoServicoDados
    {
        private VeiculosGenericoComandoServicoDadosBD _servicoComumBD;
        private VeiculosGenericoComandoServicoDadosEventos _servicoComumEventos;

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="VeiculosGenericoComandoServicoDados"/>.
        /// </summary>
        public VeiculosGenericoComandoServicoDados(IConsultaEntidadesDominioServico<ContextoVeiculosGenerico> servicoBD, IBarramentoComando barramentoComando)
        {
            _servicoComumBD = new VeiculosGenericoComandoServicoDadosBD(servicoBD, barramentoComando);
            // The wrapper receives the BD instance just created, so a call through either field
            // ends at the same EnviarComandoGenerico on the same bus.
            _servicoComumEventos = new VeiculosGenericoComandoServicoDadosEventos(_servicoComumBD);
        }

        public bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando)
        {
            try
            {
                // Called on the BD object directly because the wrapper throws
                // NotSupportedException for this operation; routing it there would always log and
                // return false.
                return _servicoComumBD.ManterFiltroUsuarioVeiculo(filtroComando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public IEnumerable<VeiculoAlarme> TratarAlarmeVeiculo(TratarAlarmeComando tratarAlarme)
        {
            try
            {
                return _servicoComumEventos.TratarAlarmeVeiculo(tratarAlarme);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // A logged failure and a null Resposta from the bus both reach the caller as null.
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
                Logger.Error(ex);
                return null;
            }
        }

        public bool LogarNotificacaoAlarme(LogarNotificacaoAlarmeComando notificacaoAlarmeComando)
        {
            try
            {
                return _servicoComumEventos.LogarNotificacaoAlarme(notificacaoAlarmeComando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        public void Dispose()
        {
            // The BD object disposes the injected bus, while the wrapper only disposes its own
            // Produtor field, so the BD object is not released twice.
            _servicoComumBD.Dispose();
            _servicoComumEventos.Dispose();
        }
    }
}
