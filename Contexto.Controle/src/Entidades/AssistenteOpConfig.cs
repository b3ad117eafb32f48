/*
 * Header record for an assistant configuration, tied to an operation and a company. It has an
 * optional macro reference (code, CRC and version string), creation and change timestamps, and a
 * string Apagado field. ConfigAplicacoes holds the per-application rows, and each of those rows
 * carries a Config navigation back to this record.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Controle.Entidades
{
    public class AssistenteOpConfig
    {
        public int Codigo { get; set; }
        public int CodigoOperacao { get; set; }
        public int? CodigoMacro { get; set; }
        public int? CrcMacro { get; set; }
        public string VersaoMacro { get; set; }
        public int CodigoAppInicial { get; set; }
        public int CodigoEmpresa { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }
        public string Apagado { get; set; }
        public virtual ICollection<AssistenteOpConfigAplicacao> ConfigAplicacoes { get; set; }
    }
}
