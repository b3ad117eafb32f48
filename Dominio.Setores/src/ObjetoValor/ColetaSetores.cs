/*
 * Adds two Historico lists, ListaHistorico and PontosParada, to what SetoresColeta holds.
 */
using System.Collections.Generic;
using Contexto.Setores.Entidades;

namespace Dominio.Setores.ObjetoValor
{
    public class ColetaSetores : SetoresColeta
    {
        public List<Historico> ListaHistorico { get; set; }
        public List<Historico> PontosParada { get; set; }
    }
}
