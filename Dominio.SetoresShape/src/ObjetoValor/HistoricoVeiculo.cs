/*
 * Extends a stored tracking history record with a decimal-degree position and with the distance
 * and elapsed time to a neighbouring record. PassarReferencia measures from the previous record
 * and PassarReferenciaProximo toward the next. Both cast their argument to HistoricoVeiculo and
 * read DataHora and the coordinates through .Value, so neighbours must be of this type with those
 * fields filled.
 */
#region Usings

using Contexto.SetoresShape.Entidades;
using InfraEstrutura.Geral;
using InfraEstrutura.Json;
using InfraEstrutura.Util;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

#endregion

namespace Dominio.SetoresShape.ObjetoValor
{
    public class HistoricoVeiculo : RastreamentoHistorico, IComReferencia
    {
        #region Atributos

        private Posicao _posicao;

        #endregion

        #region Propriedades

        public Posicao Posicao
        {
            get
            {
                // Built on first read from the integer coordinates divided by one million
                // (12345678 becomes 12.345678) and cached. Later coordinate changes do not reach
                // it.
                _posicao = _posicao ?? new Posicao(this.Latitude.Value / 1000000.0, this.Longitude.Value / 1000000.0);
                return _posicao;
            }
        }

        public Double Distancia { get; set; }
        public TimeSpan Tempo { get; set; }

        #endregion

        #region IComReferencia Members

        public void PassarReferencia(IComReferencia anterior)
        {
            var historicoAnterior = (HistoricoVeiculo) anterior;
            this.Distancia = DistanciaGPS.LeiCosenos(this.Posicao, historicoAnterior.Posicao);
            this.Tempo = this.DataHora.Value - historicoAnterior.DataHora.Value;
        }

        public void PassarReferenciaProximo(IComReferencia proximo)
        {
            var historicoProximo = (HistoricoVeiculo) proximo;
            this.Distancia = DistanciaGPS.LeiCosenos(historicoProximo.Posicao, this.Posicao);
            this.Tempo = historicoProximo.DataHora.Value - this.DataHora.Value;
        }

        #endregion
    }
}
