/*
 * Passes alarm commands through to another IVeiculosGenericoComandoServicoDados implementation,
 * which the outer service supplies as its BD instance. Alarm handling, alarm editing and
 * notification logging return the inner result unchanged, filter maintenance is rejected, and
 * Dispose releases only the Produtor field.
 */
using System;
using Dominio.VeiculosGenerico.Contratos.Dados;
using System.Collections.Generic;
using InfraEstrutura.Geral;
using Contexto.VeiculosGenerico.Entidades;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using Newtonsoft.Json;
using Dominio.VeiculosGenerico.Especificacao.Comandos;

namespace Dominio.VeiculosGenerico.Servicos.Dados
{
    /// <summary>
    /// Classe que implementa todos os serviços do contrato IVeiculosGenericoComandoServicoDados.
    /// </summary>
    public class VeiculosGenericoComandoServicoDadosEventos : IVeiculosGenericoComandoServicoDados
    {
        private IVeiculosGenericoComandoServicoDados _servico;

        /// <summary>
        /// Starts null and is released in Dispose only when it has been assigned.
        /// </summary>
        Produtor prodVeiculo = null;

        public VeiculosGenericoComandoServicoDadosEventos(IVeiculosGenericoComandoServicoDados servico)
        {
            _servico = servico;
        }

        /// <summary>
        /// Tratar o alarme do veiculo, baixar ou atender o alarme.
        /// </summary>
        public IEnumerable<VeiculoAlarme> TratarAlarmeVeiculo(TratarAlarmeComando comando)
        {
            return _servico.TratarAlarmeVeiculo(comando);
        }

        /// <summary>
        /// Editar o alarme do veiculo.
        /// </summary>
        public IEnumerable<VeiculoAlarme> EditarAlarmeVeiculo(EditarAlarmeComando comando)
        {
            return _servico.EditarAlarmeVeiculo(comando);
        }

        public bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando)
        {
            // Always throws, so the outer service sends filter maintenance to the BD object
            // instead of through this class.
            throw new NotSupportedException();
        }

        public bool LogarNotificacaoAlarme(LogarNotificacaoAlarmeComando notificacaoAlarmeComando)
        {
            return _servico.LogarNotificacaoAlarme(notificacaoAlarmeComando);
        }

        /// <summary>
        /// Does not dispose _servico; the outer service disposes that instance itself.
        /// </summary>
        public void Dispose()
        {
            if (prodVeiculo != null)
                prodVeiculo.Dispose();
        }
    }
}
