/*
 * Maps TipoVeiculo entities to TIPOS_VEICULOS in the Firebird schema, with an identity key, a
 * description of up to 64 characters, a required company code, a one-character Apagado flag and an
 * icon column.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Terminais.Entidades;

namespace Contexto.Terminais.Mapping
{
    public class TiposVeiculosMap : EntityTypeConfiguration<TipoVeiculo>
    {
        public TiposVeiculosMap()
        {
            // Primary Key

            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Descricao)
                .HasMaxLength(64);

            this.Property(t => t.CodigoEmpresa)
                .IsRequired();

            // Apagado is a required fixed-length column of exactly one character.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("TIPOS_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            // This column is CODIGOEMPRESA without an underscore, unlike CODIGO_EMPRESA in the
            // other mappings.
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            // Icone reads from the ICONE_PARADO column.
            this.Property(t => t.Icone).HasColumnName("ICONE_PARADO");

        }
    }
}
