/*
 * Root of a company's configuration for one named app. It owns three collections: the vertical
 * tables, the table links and the scripts that the app is configured with.
 */
using System.Collections.Generic;
using Contexto.Controle.Entidades.TabelasConfiguracao;

namespace Contexto.Controle.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoApp
    {
        public int Codigo { get; set; }
        public string NomeAplicativo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Descricao { get; set; }
        public virtual ICollection<ConfiguracaoAppTabela> ConfiguracaoAppTabela { get; set; }
        public virtual ICollection<ConfiguracaoAppVinculacao> ConfiguracaoAppVinculacao { get; set; }
        public virtual ICollection<ConfiguracaoAppScript> ConfiguracaoAppScript { get; set; }
    }
}
