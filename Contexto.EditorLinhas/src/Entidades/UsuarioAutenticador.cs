using System;
using System.Collections.Generic;

namespace Contexto.EditorLinhas.Entidades
{
    public class UsuarioAutenticador
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string Login { get; set; }
        public string Senha { get; set; }
        public string Apagado { get; set; }        
        public string Bloqueado { get; set; }
        public string Supervisor { get; set; }
        public string Guid { get; set; }

        public virtual ICollection<UsuarioAplicativos> UsuarioAplicativos { get; set; }

        public virtual ICollection<PastaAutenticador> PastasAutenticador { get; set; }

        /// <summary>
        /// Links this login to Usuario records through VinculoUsuarios.UsuarioGis.
        /// </summary>
        public virtual ICollection<VinculoUsuarios> VinculoUsuarios { get; set; }
    }
}
