/*
 * Maps FlagTipo to table FLAGS_TIPOS under schema "Firebird", with a key generated by the database
 * and a bounded identifier column.
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class FlagTipoMap : EntityTypeConfiguration<FlagTipo>
    {
        public FlagTipoMap()
        {
            this.HasKey(t => t.Codigo);

            // The model limits Identificador to 64 characters, and EF checks this length when it
            // validates entities before saving.
            this.Property(t => t.Identificador)
                .HasMaxLength(64);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("FLAGS_TIPOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
