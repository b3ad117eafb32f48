/*
 * Joins an app configuration to one VinculacaoTabela under an identifier, and lists its chosen
 * fields as ConfiguracaoAppVinculacaoCampo entries. CodigoConfiguracaoApp and
 * CodigoVinculacaoTabelas pair with the two navigations.
 */
using System.Collections.Generic;
using Contexto.Controle.Entidades.TabelasVerticais;

namespace Contexto.Controle.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppVinculacao
    {
        public int Codigo { get; set; }
        public int CodigoVinculacaoTabelas { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int CodigoConfiguracaoApp { get; set; }
        public virtual ConfiguracaoApp ConfiguracaoApp { get; set; }
        public virtual VinculacaoTabela VinculacaoTabela { get; set; }
        public virtual ICollection<ConfiguracaoAppVinculacaoCampo> ConfiguracaoAppVinculacaoCampo { get; set; }
    }
}
