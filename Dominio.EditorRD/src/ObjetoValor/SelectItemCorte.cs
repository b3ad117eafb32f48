/*
 * Describes one RD item by code, control, vehicle, origin and start time, with Ordenacao kept as a
 * string.
 */
using Dominio.EditorRD.Enumeradores;
using System;

namespace Dominio.EditorRD.ObjetoValor
{
    public class SelectItemCorte
    {
        public int Codigo { get; set; }

        public string Controle { get; set; }

        public int CodigoVeiculo { get; set; }

        public TipoOrigem Origem { get; set; }

        public DateTime DataHoraInicio { get; set; }

        public string Ordenacao { get; set; }
    }
}
