using System;

namespace Dominio.VeiculosGenerico.ObjetoValor
{
    /**
        Descrição: Classe de ObjetoValor médio para ser utilizavel em rotinas de passagens.
    **/
    public class PassagemViewModel
    {
        public DateTime DataInicio {get;set;}

        public DateTime DataFim {get;set;}

        public AreaViewModel Area {get;set;}
    }
}
