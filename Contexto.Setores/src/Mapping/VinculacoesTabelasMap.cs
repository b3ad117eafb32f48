using System.Data.Entity.ModelConfiguration;
using Contexto.Setores.Entidades;

namespace Contexto.Setores.Mapping
{
    /// <summary>
    /// Maps the links between a parent and a child vertical table to VINCULACOES_TABELAS.
    /// </summary>
    public class VinculacoesTabelasMap : EntityTypeConfiguration<VinculacaoTabela>
    {
        public VinculacoesTabelasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("VINCULACOES_TABELAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.CodigoTabelaPai).HasColumnName("CODIGO_TABELA_PAI");
            this.Property(t => t.CodigoTabelaFilho).HasColumnName("CODIGO_TABELA_FILHO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
