/*
 * Entity Framework fluent configuration for TabelaVerticalCampo on table TAB_VERT_CAMPOS in schema
 * Firebird. Codigo is a database-generated identity key, and Apagado is a required fixed-length
 * one-character column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Mapping.TabelasVerticais
{
    public class TabelasVerticaisCamposMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<TabelaVerticalCampo>
    {
        public TabelasVerticaisCamposMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Required, fixed length and max length 1 together make Apagado a one-character fixed
            // column. A null or two-character value fails validation on save.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TAB_VERT_CAMPOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoTabela).HasColumnName("CODIGO_TABELA");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
        }
    }
}
