/*
 * Maps FlagTecnologia to table FLAGS_TECNOLOGIA under schema "Firebird", with Codigo as its key.
 */
using Contexto.Comum.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Comum.Mapping
{
    public class FlagTecnologiaMap : EntityTypeConfiguration<FlagTecnologia>
    {
        public FlagTecnologiaMap()
        {
            this.HasKey(t => t.Codigo);

            // The database generates the key on insert; Tipo is stored as given.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.ToTable("FLAGS_TECNOLOGIA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Tipo).HasColumnName("TIPO");
        }
    }
}
