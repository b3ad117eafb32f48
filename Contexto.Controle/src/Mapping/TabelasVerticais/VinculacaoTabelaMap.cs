/*
 * Entity Framework mapping of VinculacaoTabela onto VINCULACOES_TABELAS under the schema name
 * "Firebird". It declares two required relations to TabelaVertical: CodigoTabelaPai feeds
 * TabelaVerticalPai and CodigoTabelaFilho feeds TabelaVerticalFilho, and each is matched to its
 * own inverse collection on TabelaVertical.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Controle.Entidades.TabelasVerticais;

namespace Contexto.Controle.Mapping.TabelasVerticais
{
    public class VinculacaoTabelaMap : EntityTypeConfiguration<VinculacaoTabela>
    {
        public VinculacaoTabelaMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);

            // Table & Column Mappings
            ToTable("VINCULACOES_TABELAS", "Firebird");

            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.CodigoTabelaPai).HasColumnName("CODIGO_TABELA_PAI");
            Property(t => t.CodigoTabelaFilho).HasColumnName("CODIGO_TABELA_FILHO");
            Property(t => t.Apagado).HasColumnName("APAGADO");

            // Relationships
            HasRequired(t => t.TabelaVerticalPai)
                .WithMany(t => t.VinculacaoTabelasPai)
                .HasForeignKey(d => d.CodigoTabelaPai);

            // Both relations target the same entity type, so each navigation is paired with an
            // explicit inverse and foreign key; without this, Entity Framework cannot tell which
            // collection belongs to which link.
            HasRequired(t => t.TabelaVerticalFilho)
                .WithMany(t => t.VinculacaoTabelasFilho)
                .HasForeignKey(d => d.CodigoTabelaFilho);
        }
    }
}
