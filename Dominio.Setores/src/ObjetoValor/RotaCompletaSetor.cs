/*
 * Extends a driver's completed sector with two history sequences, points while moving and points
 * while stopped, and one colour for the completed sector.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Setores.Entidades;
using Contexto.Setores.Objetos;
using Dominio.Setores.Enumeradores;


namespace Dominio.Setores.ObjetoValor
{
    public class RotaCompletaSetor : SetorRealizadoMotorista
    {
        public IEnumerable<Historico> RastreamentoHistorico { get; set; }//Transitando
        public CorViagem CorSetorRealizado { get; set; }
        public IEnumerable<Historico> PontosParada { get; set; }//Parado
    }
}
