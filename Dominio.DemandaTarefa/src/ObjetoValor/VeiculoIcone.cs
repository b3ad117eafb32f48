/*
 * Pairs a vehicle type code with that type's image bytes.
 */
using System;

namespace Dominio.DemandaTarefa.ObjetoValor
{
    public class VeiculoIcone
    {
        public Int32 CodigoTipoVeiculo { get; set; }
        public Byte[] Imagem { get; set; }
    }
}
