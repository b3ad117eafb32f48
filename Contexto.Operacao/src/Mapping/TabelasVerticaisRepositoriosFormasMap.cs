/*
 * Maps TabelaVerticalRepositorioForma to TAB_VERT_REP_FORMAS in the Firebird schema. Each row
 * pairs a CODIGO_GRUPO with exactly one Forma through CODIGO_FORMA, and Forma.TabVertRepFormas
 * holds the other side.
 */
using System.Data.Entity.ModelConfiguration;
using Contexto.Operacao.Entidades;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.Operacao.Mapping
{
    public class TabelasVerticaisRepositoriosFormasMap : EntityTypeConfiguration<TabelaVerticalRepositorioForma>
    {
        public TabelasVerticaisRepositoriosFormasMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // The database generates CODIGO on insert, and EF reads it back instead of sending it.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // APAGADO is a required fixed-length column of one character, so it must hold exactly
            // one non-null character.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TAB_VERT_REP_FORMAS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoForma).HasColumnName("CODIGO_FORMA");
            // CodigoGrupo gets no relationship; only CodigoForma is configured as a foreign key
            // below.
            this.Property(t => t.CodigoGrupo).HasColumnName("CODIGO_GRUPO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // Relationships
            this.HasRequired(t => t.Forma)
                .WithMany(a => a.TabVertRepFormas)
                .HasForeignKey(t => t.CodigoForma);
        }
    }
}
