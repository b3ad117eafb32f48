/*
 * One trip entry with its code, date and optional type.
 */
using System;

namespace Dominio.Setores.ObjetoValor
{
    public class VeiculoViagemApontamento
    {
        public int Codigo { get; set; }
        public DateTime Data { get; set; }
        public int? Tipo { get; set; }
    }
}
