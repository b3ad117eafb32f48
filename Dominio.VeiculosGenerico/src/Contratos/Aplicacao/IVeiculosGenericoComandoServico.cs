/*
 * Declares the command operations of the vehicle alarm domain: saving a user's map filter,
 * treating and editing alarms, locking and unlocking alarms, logging alarm notifications and
 * switching real-time commands. Implementations are disposable, so callers release them after use.
 */
using System;
using System.Collections.Generic;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;


namespace Dominio.VeiculosGenerico.Contratos.Aplicacao
{
    public interface IVeiculosGenericoComandoServico : IDisposable
    {
        #region Metodo Auxiliar

        /// <summary>
        /// The parameter order differs from FiltroUsuarioVeiculoComando's constructor, which takes
        /// Dispositivos before TiposAlarmesTelemetria, so forward the arguments by name.
        /// </summary>
        bool ManterFiltroUsuarioVeiculo(string Veiculos, string tiposAlarmesTelemetria, string Dispositivos, string Operacoes, DateTime dataHora, int qtdDiasAnteriores, string statusAlarme, string operacoesCores, int zoomMarkers, int qtdMarkers, string zoomClicar, int QtdDeslize, int CodigoUsuario);

        bool TratarAlarmeVeiculo(List<int> codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoUsuario);

        bool EditarAlarmeVeiculo(List<int> codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoUsuario);

        bool RemoverTravaAlarmeVeiculo(int codigoAlarme);

        bool RemoverTravaAlarmeVeiculoUsuario(string connectionId);

        /// <summary>
        /// This overload also receives a list of alarm codes, while the one above takes only the
        /// connection id.
        /// </summary>
        bool RemoverTravaAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes);

        bool TravarAlarmeVeiculo(int codigoAlarme);

        bool TravarAlarmeVeiculoUsuario(string connectionId, List<int> codigosAlarmes);

        void AtualizaFiltroUsuarioVeiculo(FiltroUsuarioVeiculo filtro);

        void LogarNotificacaoAlarme(int codigoVeiculo, int codigoAlarmeEvento, int codigoUsuario, DateTime dataHora);

        bool SetarComandoTempoReal(int codigoVeiculo, bool acao);
        #endregion
    }
}
