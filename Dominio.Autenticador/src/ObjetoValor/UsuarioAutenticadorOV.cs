/*
 * Extends the user entity with a list of integer application codes and a selection flag.
 */
using Contexto.Comum.Entidades;
using System.Collections.Generic;

namespace Dominio.Autenticador.ObjetoValor
{
    public class UsuarioAutenticadorOV : UsuarioAutenticador
    {
        public List<int> Aplicativos { get; set; }
        public bool ItemSelecionado { get; set; }
    }
}
