/*
 * Maps the vehicle entity onto the VEICULOS table in the Firebird schema. It sets an identity key,
 * length and required rules on three properties, column names for eight properties, and required
 * links to a vehicle type and a company.
 */
namespace Contexto.CadastroFormas.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.CadastroFormas.Entidades;

    public class VeiculoMap : EntityTypeConfiguration<Veiculo>
    {
        public VeiculoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Identificador is limited to ten characters; a longer value fails EF validation on
            // save.
            this.Property(t => t.Identificador)
                .HasMaxLength(10);

            // CodigoTipo is marked required here and is also the foreign key of the required Tipo
            // relationship below.
            this.Property(t => t.CodigoTipo).IsRequired();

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
            // Cadeirante, Placa and Descricao get column names only, so their nullability and
            // length follow EF conventions for their CLR types.
            this.Property(t => t.Cadeirante).HasColumnName("CADEIRANTE");
            this.Property(t => t.Placa).HasColumnName("PLACA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            // Relationships
            this.HasRequired(t => t.Tipo)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(t => t.CodigoTipo);

            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(t => t.CodigoEmpresa);
        }
    }
}
