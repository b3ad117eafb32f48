using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.RD.Entidades;

namespace Contexto.RD.Mapping
{
    /// <summary>
    /// Configuration for FLAGS_TIPOS. Only Identificador has a length limit, and values over 64
    /// characters fail validation on save.
    /// </summary>
    public class FlagTipoMap : EntityTypeConfiguration<FlagTipo>
    {
        public FlagTipoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Identificador)
                .HasMaxLength(64);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("FLAGS_TIPOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            // Unlike FlagStatus, Apagado here has no required or fixed-length rule, so conventions
            // for its type decide nullability.
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
        }
    }
}
