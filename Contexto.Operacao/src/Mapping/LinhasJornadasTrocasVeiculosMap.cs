/*
 * Maps LinhaJornadaTrocaVeiculo onto LINHAS_JORNADAS_TROCA_VEICULO in the Firebird schema, with
 * two required one-character flags, several timestamps and a required link to Veiculo.
 * CodigoJornada is mapped only as a column; no Jornada navigation is configured here. Rows are
 * reached from the vehicle side through Veiculo.JornadasVeiculos.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.Operacao.Entidades;

namespace Contexto.Operacao.Mapping
{
    public class LinhasJornadasTrocasVeiculosMap : EntityTypeConfiguration<LinhaJornadaTrocaVeiculo>
    {
        public LinhasJornadasTrocasVeiculosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Properties
            this.Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Aplicado and Apagado are required single-character fixed-length columns, so each
            // must hold one character when saved.
            this.Property(t => t.Aplicado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("LINHAS_JORNADAS_TROCA_VEICULO", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.Aplicado).HasColumnName("APLICADO");
            this.Property(t => t.CodigoJornada).HasColumnName("CODIGO_JORNADA");
            this.Property(t => t.CodigoVeiculo).HasColumnName("CODIGO_VEICULO");
            this.Property(t => t.DataExecucao).HasColumnName("DATA_EXECUCAO");
            this.Property(t => t.DataHoraInicio).HasColumnName("DATA_HORA_INICIO");
            this.Property(t => t.DataHoraFim).HasColumnName("DATA_HORA_FIM");
            this.Property(t => t.DataHoraInsercao).HasColumnName("DATA_HORA_INSERCAO");

            // Relationships
            this.HasRequired(t => t.Veiculo)
                .WithMany(t => t.JornadasVeiculos)
                .HasForeignKey(d => d.CodigoVeiculo);

        }
    }
}
