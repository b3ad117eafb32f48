/*
 * Entity Framework fluent configuration that maps TabelaVertical to the view
 * VIEW_TABELAS_VERTICAIS in schema Firebird, keyed by CodigoGrupo.
 */
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Mapping.TabelasVerticais
{
    public class TabelasVerticaisMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<TabelaVertical>
    {
        public TabelasVerticaisMap()
        {
            // Primary Key
            this.HasKey(t => t.CodigoGrupo);

            // Table & Column Mappings
            this.ToTable("VIEW_TABELAS_VERTICAIS", "Firebird");
            // With CodigoGrupo as the key, rows of the view that share a CodigoGrupo resolve to
            // the same tracked entity within one context.
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
        }
    }
}
