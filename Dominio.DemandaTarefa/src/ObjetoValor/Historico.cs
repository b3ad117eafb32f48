/*
 * Adds to a tracking history record a position built on first read from its Latitude and
 * Longitude.
 */
using Contexto.DemandaTarefa.Entidades;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class Historico : RastreamentoHistorico
    {
        private Posicao _posicao;
        public Posicao Posicao
        {
            get
            {
                // Both values are divided by a million, so 12345678 becomes 12.345678; the result
                // is cached, and while either value is missing null is returned and the check runs
                // again.
                if (_posicao == null)
                    if (Latitude.HasValue && Longitude.HasValue)
                        _posicao = new Posicao(Latitude.Value / 1000000.0, Longitude.Value / 1000000.0);
                return _posicao;
            }
        }

    }
}
