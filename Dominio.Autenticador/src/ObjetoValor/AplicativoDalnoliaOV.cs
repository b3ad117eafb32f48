/*
 * Extends the application entity with two selection flags and a nested list of the same type, and
 * adds no behavior.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.ObjetoValor
{
    public class AplicativoDalnoliaOV : AplicativoDalnolia
    {
        public bool ItemSelecionado { get; set; }

        public bool AplicativoUsuarioSelecionado { get; set; }

        /// <summary>
        /// The list is of this same type, so entries can nest; nothing here initializes it, so it
        /// starts null.
        /// </summary>
        public List<AplicativoDalnoliaOV> AplicativosImportadosOV { get; set; }
    }
}
