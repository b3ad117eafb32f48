/*
 * Records an occurrence tied to an alarm and to two sector codes, with a title, note, date and
 * status string. Its per-segment entries are held in OcorrenciaPacmans.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class Ocorrencia
    {
        public int Codigo { get; set; }

        public int CodigoAlarme { get; set; }

        public string Titulo { get; set; }

        public string Observacao { get; set; }

        public DateTime DataOcorrencia { get; set; }

        public string Status { get; set; }

        public int CodigoSetor { get; set; }

        public int CodigoSetorCumprimento { get; set; }

        public virtual ICollection<OcorrenciaPacman> OcorrenciaPacmans { get; set; }
    }
}
