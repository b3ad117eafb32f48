/*
 * Extends RastreamentoHistorico with stop and trip timing, distance and an InfoWindowHistorico. It
 * also exposes the integer coordinates as a Posicao.
 */
using System;
using Contexto.Setores.Entidades;

namespace Dominio.Setores.ObjetoValor
{
    public class Historico : RastreamentoHistorico
    {
        private Posicao _posicao;

        public TimeSpan TempoParado { get; set; }

        public DateTime DataHoraCompleta { get; set; }

        public DateTime DataHoraInicio { get; set; }

        public DateTime DataHoraFim { get; set; }

        public double Distancia { get; set; }

        public TimeSpan Duracao { get; set; }

        public InfoWindowHistorico InfoWindow { get; set; }

        public Posicao Posicao
        {
            get
            {
                // Built on first read and cached, so later changes to Latitude or Longitude are
                // not reflected. Each value is divided by 1,000,000, so 12345678 becomes
                // 12.345678. While either coordinate is null it returns null.
                if (_posicao == null && Latitude != null && Longitude != null)
                    _posicao = new Posicao((double)this.Latitude.Value / 1000000, (double)this.Longitude.Value / 1000000);

                return _posicao;
            }
        }
    }
}
