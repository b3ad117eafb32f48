/*
 * Adds to RastreamentoHistorico a position built from its coordinates and an alias for its
 * DataHora.
 */
using Area.Comum.Util;
using Contexto.Veiculos.Entidades;
using System;

namespace Dominio.Veiculos.ObjetoValor
{
    [Serializable]
    public class HistoricoDE : RastreamentoHistorico
    {
        private Posicao _posicao;

        public Posicao Posicao
        {
            get
            {
                // Latitude and Longitude are divided by one million, so -23550000 becomes -23.55.
                // The Posicao is built on first read and cached, so later coordinate changes are
                // not reflected.
                if (_posicao == null)
                    _posicao = new Posicao((double)Latitude / 1000000, (double)Longitude / 1000000);
                return _posicao;
            }
        }

        /// <summary>
        /// Data e hora do ponto do histórico (a DataHora do rastreamento).
        /// </summary>
        public DateTime? DataHoraHistorico
        {
            get { return DataHora; }
        }
    }
}
