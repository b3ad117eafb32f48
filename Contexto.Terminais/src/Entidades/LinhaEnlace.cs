/*
 * Link record for a line that joins a start entity-group code to an end entity-group code, with a
 * total distance and a platform, keyed by both a Guid string and an integer Codigo.
 */
using System;

namespace Contexto.Terminais.Entidades
{
 
    public class LinhaEnlace
    {
        
        public string Guid { get; set; }

        public int Codigo { get; set; }

        public int CodigoGrupoEntidadeIni { get; set; }

        public int CodigoGrupoEntidadeFim { get; set; }

        public int DistanciaTotal { get; set; }

        public string Apagado { get; set; }

        public string Ativo { get; set; }

        public int CodigoLinha { get; set; }

        public string Plataforma { get; set; }
    }
}
