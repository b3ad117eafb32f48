namespace Contexto.EditorLinhas.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.EditorLinhas.Entidades;

    /// <summary>
    /// Links a vehicle to a device, with activation and removal times. Both the vehicle and the
    /// device are required.
    /// </summary>
    public class VeiculoDispositivoMap : EntityTypeConfiguration<VeiculoDispositivo>
    {
        public VeiculoDispositivoMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // REMOVIDO is a required one-character flag. Null or a longer value fails validation
            // on save.
            this.Property(t => t.Removido).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.Descricao).HasMaxLength(64);

            this.ToTable("VEICULOS_DISPOSITIVOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.DataHoraRemocao).HasColumnName("DATAHORA_REMOCAO");
            this.Property(t => t.Removido).HasColumnName("REMOVIDO");
            // CodigoAvl is stored in the column CODIGOAVLS.
            this.Property(t => t.CodigoAvl).HasColumnName("CODIGOAVLS");
            this.Property(t => t.DataHoraAtivacao).HasColumnName("DATAHORA_ATIVACAO");

            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.VeiculoDispositivo)
                .HasForeignKey(d => d.CodigoVeiculo);

            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.VeiculoDispositivo)
                .HasForeignKey(d => d.CodigoDispositivo);
        }
    }
}
