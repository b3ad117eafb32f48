/*
 * Line subtype whose links are typed as ProjetoEnlaceFCV, the next level of the mapped project
 * graph.
 */
using Contexto.Operacao.Entidades;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.ObjetoValor
{
    public class ProjetoLinhaFCV : ProjetoLinha
    {
        public virtual ICollection<ProjetoEnlaceFCV> ProjetoEnlaces { get; set; }
    }
}
