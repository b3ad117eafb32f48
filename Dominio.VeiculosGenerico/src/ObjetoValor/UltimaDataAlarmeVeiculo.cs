using System;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**
        Descrição: Classe de ObjetoValor médio para manter o controle de alarmes não revistos por veículo
    **/
    public class UltimaDataAlarmeVeiculo
    {
        public DateTime UltimaAtualizacao {get;set;}
        public int CodigoVeiculo {get;set;}
        /// <summary>
        /// An int flag, not a bool, as the column type requires.
        /// </summary>
        public int PossuiCritico {get;set;}
    }
}
