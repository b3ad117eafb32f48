/*
 * Holds a period of an operation with an optional start, end and float duration, plus type, color
 * and Apagado strings. Nothing here checks that the duration matches the start and end.
 */
using System;

namespace Contexto.Setores.Entidades
{
    public class Periodos
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public DateTime? Inicio { get; set; }

        public DateTime? Fim { get; set; }

        public float? Duracao { get; set; }

        public int CodigoEmpresa { get; set; }

        public string Apagado { get; set; }

        public int CodigoOperacoes { get; set; }

        public string TipoPeriodo { get; set; }

        public string CorPeriodo { get; set; }
    }
}
