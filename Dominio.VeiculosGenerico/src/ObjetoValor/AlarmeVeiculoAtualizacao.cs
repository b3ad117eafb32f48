using Contexto.VeiculosGenerico.Entidades;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**
        Descrição: Classe de ObjetoValor médio para ser utilizavel em rotinas de manipulação de popup.
    **/
    public class AlarmeVeiculoAtualizacao : VeiculoAlarme
    {
        /// <summary>
        /// Adds popup display fields and notification flags on top of the VeiculoAlarme entity.
        /// </summary>
        public string DescricaoAlarme {get;set;}

        public string Identificador {get;set;}

        /// <summary>
        /// Each flag chooses one tracking screen that should be notified of the alarm.
        /// </summary>
        public bool NotificarRastreamentoAlarmes {get;set;}

        public bool NotificarRastreamentoGeral {get;set;}

        public bool NotificarRastreamentoSetores {get;set;}

        public bool NotificarRastreamentoVeiculos {get;set;}
    }
}
