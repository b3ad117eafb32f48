/*
 * Groups a user's folders, application links and one single folder into a mutable holder that has
 * no logic.
 */
using System.Collections.Generic;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.ObjetoValor
{
    public class AcessosUsuarioOV
    {
        public List<PastaAutenticador> Pastas { get; set; }
        public List<UsuarioAplicativos> Aplicativos { get; set; }
        public PastaAutenticador Pasta { get; set; }
    }
}
