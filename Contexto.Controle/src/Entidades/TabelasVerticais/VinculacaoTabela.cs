/*
 * Link between a parent and a child vertical table. VinculacaoTabelaMap binds CodigoTabelaPai and
 * CodigoTabelaFilho as required foreign keys behind the two navigations, and
 * ConfiguracaoAppVinculacao lists the app configurations that use this link.
 */
using System.Collections.Generic;
using Contexto.Controle.Entidades.TebelasConfiguracao;

namespace Contexto.Controle.Entidades.TabelasVerticais
{
    public class VinculacaoTabela
    {
        public int Codigo { get; set; }
        public int CodigoTabelaPai { get; set; }
        public int CodigoTabelaFilho { get; set; }
        public string Descricao { get; set; }
        public string Apagado { get; set; }
        public virtual TabelaVertical TabelaVerticalPai { get; set; }
        public virtual TabelaVertical TabelaVerticalFilho { get; set; }
        public virtual ICollection<ConfiguracaoAppVinculacao> ConfiguracaoAppVinculacao { get; set; }
    }
}
