/*
 * Entity Framework fluent mapping of Veiculo onto VEICULOS in the Firebird schema. It sets an
 * identity key, a few column facets and one column per property. It declares no relationships
 * itself: the VeiculosUsuario collection is wired from VeiculosUsuarioMap, and CodigoEmpresa has
 * no company link here.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Comum.Entidades;

namespace Contexto.Comum.Mapping
{
    public class VeiculosMap : EntityTypeConfiguration<Veiculo>
    {
        public VeiculosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Identificador is limited to 10 characters.
            this.Property(t => t.Identificador)
                .HasMaxLength(10);

            this.Property(t => t.CodigoTipo)
                .IsRequired();

            // Apagado must be present and is exactly one character wide.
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
            // Cadeirante, Placa and Descricao have no facets, so Entity Framework's defaults for
            // their types apply.
            this.Property(t => t.Cadeirante).HasColumnName("CADEIRANTE");
            this.Property(t => t.Placa).HasColumnName("PLACA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
        }
    }
}
