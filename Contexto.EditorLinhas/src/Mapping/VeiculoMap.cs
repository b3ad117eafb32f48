namespace Contexto.EditorLinhas.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Contexto.EditorLinhas.Entidades;

    /// <summary>
    /// Maps VEICULOS. Each vehicle needs a type and a company, and Identificador holds at most 10
    /// characters.
    /// </summary>
    public class VeiculoMap : EntityTypeConfiguration<Veiculo>
    {
        public VeiculoMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(t => t.Identificador)
                .HasMaxLength(10);

            // CodigoTipo is required and is the foreign key of Tipo. CodigoEmpresa gets its
            // non-null rule only from the required Empresa relationship below.
            this.Property(t => t.CodigoTipo).IsRequired();

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.ToTable("VEICULOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.Identificador).HasColumnName("IDENTIFICADOR");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoTipo).HasColumnName("CODIGOTIPO");
            this.Property(t => t.Cadeirante).HasColumnName("CADEIRANTE");
            this.Property(t => t.Placa).HasColumnName("PLACA");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");

            this.HasRequired(t => t.Tipo)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(t => t.CodigoTipo);

            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.Veiculos)
                .HasForeignKey(t => t.CodigoEmpresa);
        }
    }
}
