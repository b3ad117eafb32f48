/*
 * Wraps a user's profile list and answers permission questions; a null list is treated as empty,
 * so PermiteEditarForma then returns false.
 */
using Contexto.Comum.Entidades;
using Dominio.CadastroFormas.Enumeradores;
using System.Collections.Generic;

namespace Dominio.CadastroFormas.ObjetoValor
{
    public class PermissoesUsuario
    {
        public PermissoesUsuario(List<Perfil> listaUsuario)
        {
            listaPermissoes = listaUsuario == null ? new List<Perfil>() : listaUsuario;
        }

        private List<Perfil> listaPermissoes { get; set; }

        public bool PermiteEditarForma 
        { 
            // True when any profile's Tag equals the hash code of the edit-shapes enum member.
            get { return listaPermissoes.Exists(p => p.Tag == PermissoesEditorFormas.PermiteEditarFormas.GetHashCode()); }
        }
    }
}
