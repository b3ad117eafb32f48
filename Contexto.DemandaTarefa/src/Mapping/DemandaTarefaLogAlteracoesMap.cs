/*
 * Maps the change details of a task log entry to the DEMANDA_TAREFA_LOG_ALTERACOES table in the
 * Firebird schema. Codigo is generated by the database, four columns are required, and each row
 * has a required link to its parent log entry. The settings apply only once this map is added to
 * the model builder's configurations.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    public class DemandaTarefaLogAlteracoesMap : EntityTypeConfiguration<DemandaTarefaLogAlteracoes>
    {
        public DemandaTarefaLogAlteracoesMap()
        {
            ToTable("DEMANDA_TAREFA_LOG_ALTERACOES", "Firebird");

            HasKey(t => t.Codigo);
            // With Identity, the database assigns Codigo on insert and EF reads it back, so a
            // value set before saving is not sent.
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(t => t.CodigoDemandaTarefaLog)
                .IsRequired();
            Property(t => t.Campo)
                .IsRequired();
            Property(t => t.ValorAnterior)
                .IsRequired();
            Property(t => t.ValorAtual)
                .IsRequired();
            // These calls act on the same property settings as the IsRequired calls above, so
            // together they make the column both named and required.
            Property(t => t.Campo).HasColumnName("CAMPO");
            Property(t => t.ValorAnterior).HasColumnName("VALOR_ANTERIOR");
            Property(t => t.ValorAtual).HasColumnName("VALOR_ATUAL");
            Property(t => t.CodigoDemandaTarefaLog).HasColumnName("CODIGO_DEMANDA_TAREFA_LOG");
            Property(t => t.Codigo).HasColumnName("CODIGO");

            // One-to-many: each row needs an existing parent log, joined through
            // CodigoDemandaTarefaLog, and appears in that log's Alteracoes collection.
            HasRequired(t => t.DemandaTarefaLog)
            .WithMany(d => d.Alteracoes)
                .HasForeignKey(d => d.CodigoDemandaTarefaLog);
        }
    }
}
