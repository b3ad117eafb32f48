using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    /// <summary>
    /// Maps vehicles to VEICULOS, each owned by one company and of one vehicle type.
    /// </summary>
    public class VeiculoMap : EntityTypeConfiguration<Veiculo>
    {
        public VeiculoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // EF validation rejects an Identificador longer than 10 characters on save.
            this.Property(t => t.Identificador)
                .HasMaxLength(10);

            // This is required because the Tipo relationship below is HasRequired. A vehicle
            // cannot be saved without a vehicle type.
            this.Property(t => t.CodigoTipo)
                .IsRequired();

            // APAGADO is a one-character fixed-length flag and cannot be null.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            // CADEIRANTE, PLACA and DESCRICAO have no length configured, so EF does not check
            // their size before saving.
            this.Property(t => t.Cadeirante).HasColumnName("CADEIRANTE");
            this.Property(t => t.Placa).HasColumnName("PLACA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Relationships
            this.HasRequired(t => t.Tipo)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(d => d.CodigoTipo);

            // CodigoEmpresa is not marked IsRequired above. It still becomes required through this
            // HasRequired relationship.
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(d => d.CodigoEmpresa);
        }
    }
}
