using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class DispositivosStatusSensoresMap : EntityTypeConfiguration<DispositivoStatusSensores>
    {
        /// <summary>
        /// Codigo is an identity column, so new rows leave it unset and receive it from the
        /// database after saving.
        /// </summary>
        public DispositivosStatusSensoresMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Table & Column Mappings
            this.ToTable("DISPOSITIVOS_STATUS_SENSORES", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoDispositivo is the required foreign key to Dispositivos. Each status row
            // belongs to exactly one device, which lists it in StatusSensores.
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.StatusSensor1).HasColumnName("STATUS_SENSOR1");
            this.Property(t => t.StatusSensor2).HasColumnName("STATUS_SENSOR2");
            this.Property(t => t.StatusSensor3).HasColumnName("STATUS_SENSOR3");
            this.Property(t => t.StatusSensorMovimento).HasColumnName("STATUS_SENSOR_MOV");

            // Relationships
            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.StatusSensores)
                .HasForeignKey(m => m.CodigoDispositivo);
        }
    }
}
