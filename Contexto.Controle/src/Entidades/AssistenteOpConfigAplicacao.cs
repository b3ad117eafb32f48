/*
 * Per-application row of an assistant configuration. It holds a group application code, an
 * optional CodigoAppDescanso, a TempoExibirDescanso kept as a nullable DateTime and a TiposLogicos
 * Checked flag. Config links the row to its parent header, and ConfigAppConfig holds its setting
 * values.
 */
using System;
using System.Collections.Generic;
using Contexto.Controle.Enum;

namespace Contexto.Controle.Entidades
{
    public class AssistenteOpConfigAplicacao
    {
        public int Codigo { get; set; }
        public int CodigoConfig { get; set; }
        public int CodigoGrupoAplicacao { get; set; }
        public int? CodigoAppDescanso { get; set; }
        public DateTime? TempoExibirDescanso { get; set; }
        public TiposLogicos Checked { get; set; }
        public virtual ICollection<AssistenteOpConfigAppConfig> ConfigAppConfig { get; set; }
        public virtual AssistenteOpConfig Config { get; set; }
    }
}
