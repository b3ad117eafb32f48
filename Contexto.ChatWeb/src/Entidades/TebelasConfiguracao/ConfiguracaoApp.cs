/*
 * Root of an application's configuration per CodigoEmpresa. It owns ConfiguracaoAppTabela and
 * ConfiguracaoAppVinculacao children, each pointing back through its CodigoConfiguracaoApp and
 * ConfiguracaoApp navigation.
 */
using System.Collections.Generic;

namespace Contexto.ChatWeb.Entidades.TebelasConfiguracao
{
    public class ConfiguracaoApp
    {
        #region Propriedades

        public int Codigo { get; set; }
        public string NomeAplicativo { get; set; }
        public int CodigoEmpresa { get; set; }

        public virtual ICollection<ConfiguracaoAppTabela> ConfiguracaoAppTabela { get; set; }
        public virtual ICollection<ConfiguracaoAppVinculacao> ConfiguracaoAppVinculacao { get; set; }

        #endregion Propriedades
    }
}
