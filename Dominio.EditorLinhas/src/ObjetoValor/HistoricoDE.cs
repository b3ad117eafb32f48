/*
 * Extends RastreamentoHistorico with a serializable Posicao built from its Latitude and Longitude.
 */
using Contexto.EditorLinhas.Entidades;
using System;

namespace Dominio.EditorLinhas.ObjetoValor
{
    [Serializable]
    public class HistoricoDE : RastreamentoHistorico
    {
        private Posicao _posicao;

        public Posicao Posicao
        {
            get
            {
                // Built once on first read, dividing by one million: a Latitude of 12345678 gives
                // 12.345678. A null coordinate makes .Value throw, and later coordinate changes
                // are not reflected.
                if (_posicao == null)
                    _posicao = new Posicao(Latitude.Value / 1e6, Longitude.Value / 1e6);

                return _posicao;
            }
        }
    }
}
