using System;
using System.Collections.Generic;

namespace Contexto.Operacao.Entidades
{
    [Serializable]
    public partial class Perfil
    {
        public int Codigo { get; set; }
        /// <summary>
        /// Self-referencing through ItemPerfil and Perfis. CodigoPai is nullable, so a profile may
        /// have no parent code.
        /// </summary>
        public int? CodigoPai { get; set; }
        public string Apagado { get; set; }
        public string Descricao { get; set; }
        public int? Tag { get; set; }
        public string TipoMenu { get; set; }
        public string Web { get; set; }

        public virtual Perfil ItemPerfil { get; set; }
        public virtual ICollection<Perfil> Perfis { get; set; }
    }
}
