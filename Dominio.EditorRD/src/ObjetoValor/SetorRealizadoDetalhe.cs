/*
 * Pairs a vehicle and an origin with a validated flag for a realized sector.
 */
using Dominio.EditorRD.Enumeradores;

namespace Dominio.EditorRD.ObjetoValor
{
    public class SetorRealizadoDetalhe
    {
        public int CodigoVeiculo { get; set; }

        public bool Validado { get; set; }

        public TipoOrigem Origem { get; set; }
    }
}
