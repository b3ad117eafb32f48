/*
 * Project subtype that exposes its lines and terminals as FCV subtypes; the consultation service's
 * CarregarFCVs maps loaded Projeto entities into it.
 */
using System.Collections.Generic;

namespace Dominio.ListaExclusao.ObjetoValor
{
    public class ProjetoFCV : Contexto.Operacao.Entidades.Projeto
    {
        public virtual ICollection<ProjetoLinhaFCV> ProjetosLinhas { get; set; }
        public virtual ICollection<ProjetoTerminalFCV> ProjetosTerminais { get; set; }
    }
}
