using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    /// <summary>
    /// Maps Periodo onto VIEW_PERIODOS. Codigo is not generated, so it must be supplied on insert.
    /// </summary>
    public class PeriodoMap : EntityTypeConfiguration<Periodo>
    {
        public PeriodoMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(t => t.Descricao)
                .HasMaxLength(64);

            // Table & Column Mappings
            this.ToTable("VIEW_PERIODOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            // CodigoVeiculo and CodigoOperacoes are plain columns with no navigation. Only Empresa
            // is mapped as a relationship.
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGOVEICULO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.Inicio).HasColumnName("INICIO");
            this.Property(t => t.Fim).HasColumnName("FIM");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGOEMPRESA");
            this.Property(t => t.CodigoOperacoes).HasColumnName("CODIGOOPERACOES");

            // Relationships
            this.HasRequired(t => t.Empresa)
                .WithMany(t => t.Periodos)
                .HasForeignKey(d => d.CodigoEmpresa);
        }
    }
}
