using Contexto.EditorLinhas.Entidades;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace Contexto.EditorLinhas.Mapping
{
    /// <summary>
    /// Maps LinhaJornadaTrocaVeiculo to LINHAS_JORNADAS_TROCA_VEICULO. Each row belongs to one
    /// Veiculo.
    /// </summary>
    public class LinhaJornadaTrocaVeiculoMap : EntityTypeConfiguration<LinhaJornadaTrocaVeiculo>
    {
        public LinhaJornadaTrocaVeiculoMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Aplicado and Apagado are required one-character flags, so a null or longer value
            // fails EF validation on save.
            this.Property(t => t.Aplicado).IsRequired().IsFixedLength().HasMaxLength(1);
            this.Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            this.ToTable("LINHAS_JORNADAS_TROCA_VEICULO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Aplicado).HasColumnName("APLICADO");
            // CodigoJornada has no navigation here; only the vehicle link is mapped.
            this.Property(t => t.CodigoJornada).HasColumnName("CODIGO_JORNADA");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            this.Property(t => t.DataHoraInicio).HasColumnName("DATA_HORA_INICIO");
            this.Property(t => t.DataHoraFim).HasColumnName("DATA_HORA_FIM");
            this.Property(t => t.DataHoraInsercao).HasColumnName("DATA_HORA_INSERCAO");

            // CodigoVeiculo is non-nullable.
            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.JornadasVeiculos)
                .HasForeignKey(d => d.CodigoVeiculo);
        }
    }
}
