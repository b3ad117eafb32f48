/*
 * Adds a sequence of domain history points to a collection sector record.
 */
using Contexto.Setores.Entidades;
using System.Collections.Generic;

namespace Dominio.Setores.ObjetoValor
{
    public class SetorColetaHistorico : SetoresColeta
    {
        public IEnumerable<Dominio.Setores.ObjetoValor.Historico> Historico { get; set; }
    }
}
