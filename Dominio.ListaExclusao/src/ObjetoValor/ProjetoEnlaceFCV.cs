/*
 * Link subtype whose exclusion entries are typed as ProjetoListaExclusaoFCV; it is an AutoMapper
 * target when loaded projects are mapped.
 */
using Contexto.Operacao.Entidades;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.ObjetoValor
{
    public class ProjetoEnlaceFCV : ProjetoEnlace
    {
        public virtual ICollection<ProjetoListaExclusaoFCV> ProjetoEnlacesExclusoes { get; set; }
    }
}
