using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class TipoVeiculoMap : EntityTypeConfiguration<TipoVeiculo>
    {
        public TipoVeiculoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.Descricao)
                .HasMaxLength(64);
            // CodigoEmpresa is required and is the foreign key for the Empresa relationship below.
            this.Property(t => t.CodigoEmpresa)
                .IsRequired();
            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);
            // Icone is required and capped at 80 characters. IconeDeslocamento and IconeParado
            // have no rule in this map.
            this.Property(t => t.Icone)
                .IsRequired()
                .HasMaxLength(80);

            // Table & Column Mappings
            this.ToTable("TIPOS_VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Icone).HasColumnName("ICONE");
            this.Property(t => t.IconeDeslocamento).HasColumnName("ICONE_DESLOCAMENTO");
            this.Property(t => t.IconeParado).HasColumnName("ICONE_PARADO");
            this.Property(t => t.Categoria).HasColumnName("CATEGORIA");

            // Relationships
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.TiposVeiculos)
                .HasForeignKey(d => d.CodigoEmpresa);
        }
    }
}
