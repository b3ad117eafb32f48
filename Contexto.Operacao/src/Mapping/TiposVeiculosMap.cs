/*
 * Maps TipoVeiculo to the TIPOS_VEICULOS table in the Firebird schema using Entity Framework 6
 * fluent configuration. The constructor sets the key and column facets first, then the table and
 * column names, then the required link to Empresa.
 */
using Contexto.Operacao.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Operacao.Mapping
{
    public class TiposVeiculosMap : EntityTypeConfiguration<TipoVeiculo>
    {
        public TiposVeiculosMap()
        {
            this.HasKey(t => t.Codigo);

            // Codigo is generated by the database, so inserts leave it out and EF reads the value
            // back after saving.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);

            this.Property(t => t.Descricao)
                .HasMaxLength(64);

            this.Property(t => t.CodigoEmpresa)
                .IsRequired();

            // Apagado is a non-null single-character fixed-length column, so the string property
            // may hold at most one character.
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Icone)
                .IsRequired()
                .HasMaxLength(80);

            this.ToTable("TIPOS_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Icone).HasColumnName("ICONE");
            // IconeDeslocamento, IconeParado and Categoria only get column names here, so their
            // length and nullability follow EF conventions.
            this.Property(t => t.IconeDeslocamento).HasColumnName("ICONE_DESLOCAMENTO");
            this.Property(t => t.IconeParado).HasColumnName("ICONE_PARADO");
            this.Property(t => t.Categoria).HasColumnName("CATEGORIA");

            // Each vehicle type belongs to exactly one Empresa through CodigoEmpresa, and
            // Empresa.TiposVeiculos holds the reverse collection.
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.TiposVeiculos)
                .HasForeignKey(d => d.CodigoEmpresa);
        }
    }
}
