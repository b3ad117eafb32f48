/*
 * Bundles a list of sector grid rows with a client function value, both passed to the constructor
 * and still writable afterwards.
 */
using System.Collections.Generic;
using InfraEstrutura;

namespace Dominio.Setores.ObjetoValor.Eventos
{
    public class PacoteEventoSetor 
    {
        public PacoteEventoSetor(List<GridSetores> listaSetores, TiposFuncoesDBClient funcao)
        {
            // Keeps the caller's list object itself, so later changes to it show through
            // ListaSetores.
            ListaSetores = listaSetores;
            Funcao = funcao;
        }
        public IList<GridSetores> ListaSetores { get; set; }

        public TiposFuncoesDBClient Funcao { get; set; }
    }
}
