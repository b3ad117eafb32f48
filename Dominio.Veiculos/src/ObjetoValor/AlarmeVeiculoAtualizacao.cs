/*
 * Extends the VeiculoAlarme entity with an operation code, alarm description, identifier, four
 * notification flags and a panic flag; AlarmeModelo wraps it and reads status and timestamps from
 * it.
 */
using Contexto.Veiculos.Entidades;
using System;

namespace Dominio.Veiculos.ObjetoValor
{
    [Serializable]
    public class AlarmeVeiculoAtualizacao : VeiculoAlarme
    {
        public int CodigoOperacao { get; set; }
        public string DescricaoAlarme { get; set; }        
        public string Identificador { get; set; }
        public bool NotificarRastreamentoAlarmes { get; set; }
        public bool NotificarRastreamentoGeral { get; set; }
        public bool NotificarRastreamentoSetores { get; set; }
        public bool NotificarRastreamentoVeiculos { get; set; }
        public bool AlarmePanico { get; set; }
    }
}
