/*
 * Extends the app configuration entity with its table and link sections. Every instance reports
 * itself as visible through a getter fixed at true, with no setter.
 */
namespace Dominio.Controle.ObjetoValor
{
    using System.Collections.Generic;

    using Contexto.Controle.Entidades.TebelasConfiguracao;
    using Contexto.Controle.Entidades.TabelasVerticais;

    public class Aplicacao : ConfiguracaoApp
    {        
        public IEnumerable<AplicacaoTabela> TabelasAplicacao { get; set; }

        public IEnumerable<AplicacaoVinculacao> TabelasVinculacao { get; set; }

        public bool Visivel
        {
            get { return true; }
        }
    }
}
