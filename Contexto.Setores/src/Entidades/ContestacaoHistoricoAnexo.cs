/*
 * Stores one attachment of a contest history entry, linked by CodigoHistorico, with the attachment
 * kept as a string and timestamped by DataHora.
 */
using System.Data.Entity;
using System;

namespace Contexto.Setores.Entidades
{
    public class ContestacaoHistoricoAnexo
    {
        public int Codigo { get; set; }

        public int CodigoHistorico { get; set; }

        public string Anexo { get; set; }

        public DateTime DataHora { get; set; }

        public virtual ContestacaoHistorico ContestacaoHistorico { get; set; }
    }
}
