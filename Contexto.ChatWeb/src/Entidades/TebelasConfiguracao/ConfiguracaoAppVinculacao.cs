/*
 * Child of ConfiguracaoApp, joined by CodigoConfiguracaoApp as ConfiguracaoAppVinculacaoMap
 * configures, that refers to CodigoVinculacaoTabelas. It owns ConfiguracaoAppVinculacaoCampo rows,
 * which link back through CodigoConfiguracaoAppVinculacao.
 */
using System.Collections.Generic;

namespace Contexto.ChatWeb.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoAppVinculacao
    {
        #region Propriedades

        public int Codigo { get; set; }
        public int CodigoVinculacaoTabelas { get; set; }
        public string Descricao { get; set; }
        public string Identificador { get; set; }
        public int CodigoConfiguracaoApp { get; set; }

        public virtual ConfiguracaoApp ConfiguracaoApp { get; set; }
        public virtual ICollection<ConfiguracaoAppVinculacaoCampo> ConfiguracaoAppVinculacaoCampo { get; set; }

        #endregion Propriedades
    }
}
