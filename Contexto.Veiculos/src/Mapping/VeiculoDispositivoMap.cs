namespace Contexto.Veiculos.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.Veiculos.Entidades;

    /// <summary>
    /// Links a vehicle to a tracking device; one vehicle or device can appear in many rows, so the
    /// link history is kept rather than overwritten.
    /// </summary>
    public class VeiculoDispositivoMap : EntityTypeConfiguration<VeiculoDispositivo>
    {
        public VeiculoDispositivoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Stored as a single fixed-width character, so any flag value written here must be
            // exactly one character long.
            this.Property(t => t.Removido).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.Descricao).HasMaxLength(64);

            // Table & Column Mappings
            this.ToTable("VEICULOS_DISPOSITIVOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.DataHoraRemocao).HasColumnName("DATAHORA_REMOCAO");
            this.Property(t => t.Removido).HasColumnName("REMOVIDO");
            // The property is singular but the column is CODIGOAVLS; rename one without the other
            // and the mapping breaks.
            this.Property(t => t.CodigoAvl).HasColumnName("CODIGOAVLS");
            this.Property(t => t.DataHoraAtivacao).HasColumnName("DATAHORA_ATIVACAO");

            // Relationships
            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.VeiculoDispositivo)
                .HasForeignKey(d => d.CodigoVeiculo);

            // Both ends are required, so a row cannot be saved without an existing vehicle and
            // device.
            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.VeiculoDispositivo)
                .HasForeignKey(d => d.CodigoDispositivo);
        }
    }
}
