/*
 * Tracking history record that exposes a lazily built position.
 */
using Contexto.Operacao.Entidades;
using System;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class HistoricoDE : RastreamentoHistorico
    {
        private Posicao _posicao = null;

        public Posicao Posicao
        {
            get
            {
                // Built on first read by dividing the coordinates by one million; a null
                // coordinate throws.
                if (_posicao == null)
                    _posicao = new Posicao(this.Latitude.Value / 1000000.00, this.Longitude.Value / 1000000.00);
                return _posicao;
            }
        }
    }
}
