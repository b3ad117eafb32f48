/*
 * Records an occurrence reported against a sector, route and segment, with a registration,
 * identifier, description, date and a CodigoViaObstruida code. It also owns its photo entries.
 */
using System;
using System.Collections.Generic;

namespace Contexto.Setores.Entidades
{
    [Serializable]
    public class OcorrenciaNavegador
    {
        public int Codigo { get; set; }

        public string Matricula { get; set; }

        public int CodigoSetor { get; set; }

        public int CodigoRota { get; set; }

        public int CodigoTrecho { get; set; }

        public string Identificador { get; set; }

        public string Descricao { get; set; }

        public DateTime DataOcorrencia { get; set; }

        public int CodigoViaObstruida { get; set; }

        public virtual ICollection<OcorrenciaNavegadorFoto> OcorrenciaNavegadorFoto { get; set; }
    }
}
