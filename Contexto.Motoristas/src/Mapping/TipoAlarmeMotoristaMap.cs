using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.Motoristas.Entidades;

namespace Contexto.Motoristas.Mapping
{
    public class TipoAlarmeMotoristaMap : EntityTypeConfiguration<TipoAlarmeMotorista>
    {
        public TipoAlarmeMotoristaMap()
        {
            // Chave Primária: o código do alarme evento, atribuído por quem cadastra o tipo
            this.HasKey(t => t.CodigoAlarmeEvento);
            // With no generation, an unset key saves as 0, so a second such insert collides on the
            // key.
            this.Property(t => t.CodigoAlarmeEvento)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Mapeamento
            this.ToTable("TIPOS_ALARMES_MOTORISTAS", "Firebird");
            this.Property(t => t.CodigoAlarmeEvento).HasColumnName("CODIGO_ALARME_EVENTO");
            this.Property(t => t.Descricao).HasColumnName("DESCRICAO");
            this.Property(t => t.PermitirConvocacao).HasColumnName("PERMITIR_CONVOCACAO");
            this.Property(t => t.CodigoEmpresa).HasColumnName("CODIGO_EMPRESA");
            // Required foreign key to Operacoes, so CodigoOperacao must reference an existing
            // operation row.
            this.Property(t => t.CodigoOperacao).HasColumnName("CODIGO_OPERACAO");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");

            // Relacionamentos
            this.HasRequired(t => t.Operacoes)
                .WithMany()
                .HasForeignKey(d => d.CodigoOperacao);
        }
    }
}
