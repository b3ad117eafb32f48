/*
 * Terminal subtype that adds a description and a sequence of coordinates; it is used in
 * ProjetoFCV's terminal collection.
 */
using Contexto.Operacao.Entidades;
using System.Collections.Generic;

namespace Dominio.ListaExclusao.ObjetoValor
{
    public class ProjetoTerminalFCV : ProjetoTerminal
    {
        public string Descricao { get; set; }
        public IEnumerable<ProjetoTerminalCoordenada> Coordenadas { get; set; }
    }
}
