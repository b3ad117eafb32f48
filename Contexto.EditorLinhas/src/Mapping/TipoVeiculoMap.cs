using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.EditorLinhas.Entidades;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps vehicle types to TIPOS_VEICULOS. Each type must belong to one company, and a type lists
    /// the vehicles that use it.
    /// </summary>
    public class TipoVeiculoMap : EntityTypeConfiguration<TipoVeiculo>
    {
        public TipoVeiculoMap()
        {
            this.HasKey(t => t.Codigo);

            // The database assigns CODIGO on insert, so any value set before saving is replaced by
            // the generated one.
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(t => t.Descricao)
                .HasMaxLength(64);
            this.Property(t => t.CodigoEmpresa)
                .IsRequired();
            // APAGADO is a required one-character flag. Null or a longer string fails validation
            // on save.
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
            // The moving and stopped icons are optional. Icone is required and limited to 80
            // characters.
            this.Property(t => t.IconeDeslocamento).HasColumnName("ICONE_DESLOCAMENTO");
            this.Property(t => t.IconeParado).HasColumnName("ICONE_PARADO");
            this.Property(t => t.Categoria).HasColumnName("CATEGORIA");

            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.TiposVeiculos)
                .HasForeignKey(d => d.CodigoEmpresa);
        }
    }
}
