/*
 * Definition of a company's vertical table, with a friendly name and an Apagado field.
 * VinculacaoTabelasPai and VinculacaoTabelasFilho list the links in which this table is the parent
 * or the child, as VinculacaoTabelaMap wires them; ConfiguracaoAppTabela lists the app
 * configurations that use it.
 */
using System.Collections.Generic;
using Contexto.Controle.Entidades.TebelasConfiguracao;

namespace Contexto.Controle.Entidades.TabelasVerticais
{
    public class TabelaVertical
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string NomeAmigavel { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Apagado { get; set; }
        public virtual ICollection<VinculacaoTabela> VinculacaoTabelasPai { get; set; }
        public virtual ICollection<VinculacaoTabela> VinculacaoTabelasFilho { get; set; }
        public virtual ICollection<ConfiguracaoAppTabela> ConfiguracaoAppTabela { get; set; }
    }
}
