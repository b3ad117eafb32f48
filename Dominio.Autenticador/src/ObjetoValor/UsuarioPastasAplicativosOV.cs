/*
 * Builds a user's applications and folders from link records and folder records.
 */
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.ObjetoValor
{
    public class UsuarioPastasAplicativosOV
    {
        public UsuarioPastasAplicativosOV(IEnumerable<UsuarioAplicativos> aplicativos, IEnumerable<PastaAutenticador> pastas)
        {
            // With null input the property stays null; otherwise a deferred LINQ query skips links
            // without an application and yields the rest's applications each time it is
            // enumerated.
            if (aplicativos != null)
                this.AplicativoDalnolia = aplicativos.Where(r => (r.AplicativoDalnolia != null)).Select(x => x.AplicativoDalnolia);

            // Null folders also leave the property null, not empty.
            if (pastas != null)
                this.PastaAutenticador = pastas;
        }

        public IEnumerable<AplicativoDalnolia> AplicativoDalnolia { get; set; }

        public IEnumerable<PastaAutenticador> PastaAutenticador { get; set; }
    }
}
