/*
 * Tracking history record that exposes its stored integer coordinates as a PosicaoOV in degrees,
 * dividing each by one million.
 */
using Contexto.CadastroFormas.Entidades;
using InfraEstrutura;
using System;

namespace Dominio.CadastroFormas.ObjetoValor
{
    [Serializable]
    public class HistoricoOV : RastreamentoHistorico
    {        
        private PosicaoOV _posicao;

        public PosicaoOV Posicao
        {
            get
            {
                // Built once on first read and cached, so later changes to Latitude or Longitude
                // are not reflected; both must have values when this first runs.
                if (_posicao == null)
                    _posicao = new PosicaoOV(Latitude.Value / 1000000.0, Longitude.Value / 1000000.0);

                return _posicao;
            }
        }
    }
}
