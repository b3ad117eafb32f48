/*
 * Exclusion-entry subtype that adds a list of terminal coordinates to the base record.
 */
using Contexto.Operacao.Entidades;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.ObjetoValor
{
    public class ProjetoListaExclusaoFCV : ProjetoEnlaceExclusao
    {
        public virtual List<ProjetoTerminalCoordenada> Coordenadas { get; set; }
    }
}
