/*
 * Application-level write operations for vehicles. These cover saving a user's vehicle filter from
 * separate arguments, treating or editing alarms given as a list of codes, locking and unlocking
 * alarms by alarm code or by connection id, and storing a video.
 */
using Dominio.Veiculos.Comandos;
using Dominio.Veiculos.ObjetoValor;
using System;
using System.Collections.Generic;

namespace Dominio.Veiculos.Contratos.Aplicacao
{
    public interface IVeiculosComandoServico : IDisposable
    {
        /// <summary>
        /// Here tiposAlarmesTelemetria comes before Dispositivos, the reverse of
        /// FiltroUsuarioVeiculoComando's constructor, so implementations must map arguments by
        /// name.
        /// </summary>
        bool ManterFiltroUsuarioVeiculo(
            string Veiculos, string tiposAlarmesTelemetria, string Dispositivos, string Operacoes, DateTime dataHora,
            int qtdDiasAnteriores, string statusAlarme, string operacoesCores, int zoomMarkers, int qtdMarkers,
            string zoomClicar, int QtdDeslize, int CodigoUsuario);

        RespostaTratamentoAlarmeVeic TratarAlarmeVeiculo(List<int> codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoUsuario);

        bool EditarAlarmeVeiculo(List<int> codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoUsuario);

        bool RemoverTravaAlarmeVeiculo(int codigoAlarme);

        bool RemoverTravaAlarmeVeiculoUsuario(string connectionId);

        bool RemoverTravaAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes);

        bool TravarAlarmeVeiculo(int codigoAlarme);

        bool TravarAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes);

        object ManterVideo(VeiculoAlarmeVideoComando veiculoAlarmeVideo);
    }
}
