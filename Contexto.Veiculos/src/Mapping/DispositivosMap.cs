using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Veiculos.Entidades;

namespace Contexto.Veiculos.Mapping
{
    /// <summary>
    /// Maps device records; the sensor status rows in DispositivosStatusSensoresMap point back here
    /// through CodigoDispositivo.
    /// </summary>
    public class DispositivosMap : EntityTypeConfiguration<Dispositivos>
    {
        public DispositivosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Device codes are assigned by the application, not the database, so two new devices
            // with the same Codigo collide on save.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.Property(t => t.NumeroSerie)
                .HasMaxLength(64);

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // StatusIgnicao is a required single character, stored the same way as the other flag
            // columns.
            this.Property(t => t.StatusIgnicao)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("DISPOSITIVOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.NumeroSerie).HasColumnName("NUMERO_SERIE");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.StatusIgnicao).HasColumnName("STATUS_IGNICAO");
            this.Property(t => t.CodigoTipoDispositivo).HasColumnName("CODIGOTIPODISPOSITIVO");
            // Conectado has no length or required setting, so its column shape follows the
            // property's type alone.
            this.Property(t => t.Conectado).HasColumnName("CONECTADO");
        }
    }
}
