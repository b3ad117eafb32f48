/*
 * Carries a user's vehicle map filter settings and turns them into the FiltroUsuarioVeiculo entity
 * that the filter handler inserts when the user has none saved. The vehicle selection excludes the
 * device, alarm-type and operation selection, and the constructor keeps only one of the two.
 */
using System;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Geral.Especificacoes;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.VeiculosGenerico.Especificacao.Comandos
{
    public class FiltroUsuarioVeiculoComando : Comando
    {
        #region Propriedade

        /// <summary>
        /// The constructor never sets this, so it stays 0 unless assigned, and
        /// ToFiltroUsuarioVeiculo copies it into the new entity.
        /// </summary>
        public int Codigo { get; set; }
        public string Dispositivos { get; set; }
        public string TiposAlarmesTelemetria { get; set; }
        public string Veiculos { get; set; }
        public string Operacoes { get; set; }
        public string OperacoesCores { get; set; }
        public DateTime DataHora { get; set; }
        public int CodigoUsuario { get; set; }
        public string StatusAlarme { get; set; }
        public int QtdDiasAnteriores { get; set; }
        public int ZoomMarkers { get; set; }
        public int QtdMarkers { get; set; }
        public string ZoomClicar { get; set; }
        public int QtdDeslize { get; set; }

        #endregion

        #region Construtor

        public FiltroUsuarioVeiculoComando(string Veiculos, string Dispositivos, string TiposAlarmesTelemetria, string Operacoes, DateTime dataHora, int qtdeDiasAnterios, string statusAlarme, string operacoesCores, int zoomMarkers, int qtdMarkers, string zoomClicar, int QtdDeslize, int CodigoUsuario)
        {
            // A non-blank vehicle list leaves Dispositivos, TiposAlarmesTelemetria and Operacoes
            // null even when values were passed. A blank one leaves Veiculos null. For example, a
            // non-blank Veiculos with a non-empty Operacoes gives Operacoes null.
            if (!string.IsNullOrWhiteSpace(Veiculos))
                this.Veiculos = Veiculos;
            else
            {
                this.Dispositivos = Dispositivos;
                this.TiposAlarmesTelemetria = TiposAlarmesTelemetria;
                this.Operacoes = Operacoes;
            }

            // These display and period settings are stored whichever selection branch ran.
            OperacoesCores = operacoesCores;
            DataHora = dataHora;
            QtdDiasAnteriores = qtdeDiasAnterios;
            StatusAlarme = statusAlarme;

            ZoomMarkers = zoomMarkers;
            QtdMarkers = qtdMarkers;
            ZoomClicar = zoomClicar;
            this.QtdDeslize = QtdDeslize;
            this.CodigoUsuario = CodigoUsuario;
        }

        #endregion

        #region Metodo

        /// <summary>
        /// Builds a new entity by copying each property one to one. The handler's update path uses
        /// AutoMapper instead, and that path ignores Codigo.
        /// </summary>
        public FiltroUsuarioVeiculo ToFiltroUsuarioVeiculo()
        {
            return new FiltroUsuarioVeiculo
            {
                Codigo = Codigo,
                CodigoUsuario = CodigoUsuario,
                Operacoes = Operacoes,
                Veiculos = Veiculos,
                TiposAlarmesTelemetria = TiposAlarmesTelemetria,
                Dispositivos = Dispositivos,
                DataHora = DataHora,
                QtdDiasAnteriores = QtdDiasAnteriores,
                StatusAlarme = StatusAlarme,
                OperacoesCores = OperacoesCores,
                ZoomMarkers = ZoomMarkers,
                QtdMarkers = QtdMarkers,
                ZoomClicar = ZoomClicar,
                QtdDeslize = QtdDeslize,
            };
        }
        #endregion

    }
}
