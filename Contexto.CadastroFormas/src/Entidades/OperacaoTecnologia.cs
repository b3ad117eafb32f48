/*
 * Joins an Operacoes to a technology code and holds the Alarme collection for that pair; the
 * operation link is optional.
 */
using System;
using System.Collections.Generic;

namespace Contexto.CadastroFormas.Entidades
{
    [Serializable]
    public class OperacaoTecnologia
    {
        public int Codigo { get; set; }
        public int? CodigoOperacoes { get; set; }
        public int CodigoTecnologia { get; set; }

        public virtual Operacoes Operacao { get; set; }
        public virtual ICollection<Alarme> Alarme { get; set; } 
    }
}
