/*
 * Holds a user's vehicle filter together with marker, zoom and colour settings, and copies them
 * into a FiltroUsuarioVeiculo entity through ToFiltroUsuarioVeiculo. A non-blank Veiculos keeps
 * only the vehicle list among the list filters. Otherwise the devices, telemetry alarm types and
 * operations are kept. The constructor never sets Codigo, so it stays 0 until a caller assigns it.
 */
using System;

namespace Dominio.Veiculos.Comandos
{
    public class FiltroUsuarioVeiculoComando
    {
        public int Codigo { get; set; }

        public int CodigoUsuario { get; set; }

        public FiltroUsuarioVeiculoComando
        (
            string Veiculos, string Dispositivos, string TiposAlarmesTelemetria, string Operacoes,
            DateTime dataHora, int qtdeDiasAnterios, string statusAlarme, string operacoesCores,
            int zoomMarkers, int qtdMarkers, string zoomClicar, int QtdDeslize, int CodigoUsuario
        )
        {
            // A whitespace-only Veiculos takes the else branch, and Veiculos itself then stays
            // null.
            if (!string.IsNullOrWhiteSpace(Veiculos))
                this.Veiculos = Veiculos;
            else
            {
                this.Dispositivos = Dispositivos;
                this.TiposAlarmesTelemetria = TiposAlarmesTelemetria;
                this.Operacoes = Operacoes;
            }

            // Everything from here down is assigned whichever branch ran.
            this.OperacoesCores = operacoesCores;
            this.DataHora = dataHora;
            this.QtdDiasAnteriores = qtdeDiasAnterios;
            this.StatusAlarme = statusAlarme;
            this.ZoomMarkers = zoomMarkers;
            this.QtdMarkers = qtdMarkers;
            this.ZoomClicar = zoomClicar;
            // The parameters QtdDeslize and CodigoUsuario share their names with properties. The
            // explicit this picks the property; without it, each parameter would be assigned to
            // itself.
            this.QtdDeslize = QtdDeslize;

            this.CodigoUsuario = CodigoUsuario;
        }

        public string Dispositivos { get; set; }

        public string TiposAlarmesTelemetria { get; set; }

        public string Veiculos { get; set; }
        
        public string Operacoes { get; set; }

        public string OperacoesCores { get; set; }

        public DateTime DataHora { get; set; }
        
        public string StatusAlarme { get; set; }

        public int QtdDiasAnteriores { get; set; }

        public int ZoomMarkers { get; set; }

        public int QtdMarkers { get; set; }

        public string ZoomClicar { get; set; }

        public int QtdDeslize { get; set; }

        /// <summary>
        /// Copies every property, including Codigo, which is still 0 unless a caller set it after
        /// construction.
        /// </summary>
        public Contexto.Veiculos.Entidades.FiltroUsuarioVeiculo ToFiltroUsuarioVeiculo()
        {
            return new Contexto.Veiculos.Entidades.FiltroUsuarioVeiculo
            {
                Codigo = this.Codigo,
                CodigoUsuario = this.CodigoUsuario,
                Operacoes = this.Operacoes,
                Veiculos = this.Veiculos,
                TiposAlarmesTelemetria = this.TiposAlarmesTelemetria,
                Dispositivos = this.Dispositivos,
                DataHora = this.DataHora,
                QtdDiasAnteriores = this.QtdDiasAnteriores,
                StatusAlarme = this.StatusAlarme,
                OperacoesCores = this.OperacoesCores,
                ZoomMarkers = this.ZoomMarkers,
                QtdMarkers = this.QtdMarkers,
                ZoomClicar = this.ZoomClicar,
                QtdDeslize = this.QtdDeslize
            };
        }
    }
}
