/*
 * Entity Framework fluent configuration for TabelaVerticalRepositorioForma on table
 * TAB_VERT_REP_FORMAS in schema Firebird. Codigo is a database-generated identity key, and Apagado
 * is a required fixed-length one-character column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;

namespace Contexto.DemandaTarefa.Mapping.TabelasVerticais
{
    public class TabelasVerticaisRepositoriosFormasMap : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<TabelaVerticalRepositorioForma>
    {
        public TabelasVerticaisRepositoriosFormasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Apagado must hold exactly one character, so a null or longer value fails Entity
            // Framework validation on save.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TAB_VERT_REP_FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGO_FORMA");
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
