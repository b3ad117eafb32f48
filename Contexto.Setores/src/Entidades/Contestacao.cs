/*
 * Models a contest raised for a sector on a collection date, with its status, the user who created
 * it and a TiposLogicos flag in Pacmans. History entries and per-segment rows hang off it as child
 * collections, and Responsavel navigates to a Usuario.
 */
using Contexto.Setores.Tipos;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Contexto.Setores.Entidades
{
    public class Contestacao
    {
        public int Codigo { get; set; }
        public int CodigoSetor { get; set; }
        public StatusContestacao StatusContestacao { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime DataColeta { get; set; }
        public int CodigoUsuario { get; set; }
        public TiposLogicos Pacmans { get; set; }

        public virtual ICollection<ContestacaoHistorico> ContestacaoHistorico { get; set; }
        public virtual ICollection<ContestacaoTrecho> ContestacaoTrecho { get; set; }
        public virtual Usuario Responsavel { get; set; }
        
    }
}
