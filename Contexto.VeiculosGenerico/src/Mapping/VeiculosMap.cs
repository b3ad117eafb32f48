/*
 * Configures Veiculo for EF6 against the VEICULOS table in the Firebird schema, setting the key,
 * the length and required rules, the column names and then two relationships. Each vehicle must
 * have a type, reached through CodigoTipo, and owns a collection of VeiculosUsuario rows whose
 * CodigoVeiculo points back at it.
 */
using Contexto.VeiculosGenerico.Entidades;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class VeiculosMap : EntityTypeConfiguration<Veiculo>
    {
        public VeiculosMap()
        {
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.Identificador).HasMaxLength(10);
            Property(t => t.CodigoTipo).IsRequired();
            // Apagado is a required one-character fixed-length column, so a null or longer value
            // fails EF validation before the save.
            Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            ToTable("VEICULOS", "Firebird");
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            Property(t => t.Apagado).HasColumnName("APAGADO");
            Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            Property(t => t.Cadeirante).HasColumnName("CADEIRANTE");
            Property(t => t.Placa).HasColumnName("PLACA");
            Property(t => t.Descricao).HasColumnName("DESCRICAO");
            Property(t => t.Manutencao).HasColumnName("MANUTENCAO");
            Property(t => t.Reserva).HasColumnName("RESERVA");
            Property(t => t.DVR).HasColumnName("DVR");

            // Relationships
            HasRequired(t => t.Tipo)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(t => t.CodigoTipo);
            // The user links have no navigation back to the vehicle, which is why WithRequired
            // takes no argument, but each row still needs a CodigoVeiculo.
            HasMany(t => t.VeiculosUsuario)
                .WithRequired()
                .HasForeignKey(t => t.CodigoVeiculo);

        }
    }
}
