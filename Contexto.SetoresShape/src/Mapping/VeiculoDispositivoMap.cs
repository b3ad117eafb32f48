/*
 * Maps the link table VEICULOS_DISPOSITIVOS in the Firebird schema, where each row ties one
 * Veiculo to one Dispositivo and carries activation and removal times. Removido is a required
 * fixed-width column of length one. Both relations are required, and each side lists the link rows
 * in its own VeiculoDispositivo collection.
 */
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    public class VeiculoDispositivoMap : EntityTypeConfiguration<VeiculoDispositivo>
    {
        public VeiculoDispositivoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Identity leaves Codigo for the database to assign on insert.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Properties
            this.Property(t => t.Removido)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Descriptions over 64 characters fail validation on save.
            this.Property(t => t.Descricao)
                .HasMaxLength(64);

            // Table & Column Mappings
            this.ToTable("VEICULOS_DISPOSITIVOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.CodigoDispositivo).HasColumnName("CODIGODISPOSITIVO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.DataHoraRemocao).HasColumnName("DATAHORA_REMOCAO");
            this.Property(t => t.Removido).HasColumnName("REMOVIDO");
            // CodigoAvl maps to CODIGOAVLS, a column name with a trailing S not in the property
            // name.
            this.Property(t => t.CodigoAvl).HasColumnName("CODIGOAVLS");
            this.Property(t => t.DataHoraAtivacao).HasColumnName("DATAHORA_ATIVACAO");

            // Relationships
            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.VeiculoDispositivo)
                .HasForeignKey(d => d.CodigoVeiculo);

            // A required relation means each link row must reference a device through
            // CodigoDispositivo; Dispositivos.VeiculoDispositivo lists these rows.
            this.HasRequired(t => t.Dispositivo)
                .WithMany(t => t.VeiculoDispositivo)
                .HasForeignKey(d => d.CodigoDispositivo);
        }
    }
}
