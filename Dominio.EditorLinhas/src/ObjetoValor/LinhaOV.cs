/*
 * Extends Linha with status flags read from its Ativo code and VigenciaAte, a Finalizada string
 * and OV enlaces.
 */
using System;
using System.Collections.Generic;
using Contexto.EditorLinhas.Entidades;
using Dominio.EditorLinhas.Especificacao;
using InfraEstrutura;

namespace Dominio.EditorLinhas.ObjetoValor
{
    public class LinhaOV : Linha
    {
        /// <summary>
        /// Ativo "T" means active; "F" splits into IsEdicao when VigenciaAte IsNull() and IsInativa
        /// otherwise. Any other value, null included, leaves all three false, and assigning IsAtiva
        /// changes nothing.
        /// </summary>
        public bool IsAtiva
        {
            set { }
            get { return "T".Equals(Ativo); }
        }

        public bool IsEdicao => "F".Equals(Ativo) && VigenciaAte.IsNull();

        public bool IsInativa => "F".Equals(Ativo) && !VigenciaAte.IsNull();

        public string Finalizada { get; set; }

        public ICollection<LinhaEnlaceOV> Enlaces { get; set; }
    }
}
