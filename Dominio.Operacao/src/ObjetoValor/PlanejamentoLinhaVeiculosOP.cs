/*
 * Serializable grouping of a line's identifier and description, timetable and journey identifiers,
 * and a list of Veiculo entities.
 */
using Contexto.Operacao.Entidades;
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor
{
    [Serializable]
    public class PlanejamentoLinhaVeiculosOP
    {
        public string IdentificadorLinha { set; get; }
        public string DescricaoLinha { set; get; }
        public string IdentificadorTabela { set; get; }
        public string IdentificadorJornada { set; get; }
        public List<Veiculo> Veiculos { set; get; }
    }
}
