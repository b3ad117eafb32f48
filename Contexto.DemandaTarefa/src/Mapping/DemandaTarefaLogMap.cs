/*
 * Maps task log entries to the DEMANDA_TAREFA_LOG table in the Firebird schema. Codigo is
 * generated by the database, and DataHora and CodigoUsuario are required. The Alteracoes
 * collection is linked from the child side, in DemandaTarefaLogAlteracoesMap.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    public class DemandaTarefaLogMap : EntityTypeConfiguration<DemandaTarefaLog>
    {
        public DemandaTarefaLogMap() {
            ToTable("DEMANDA_TAREFA_LOG", "Firebird");
            HasKey(t => t.Codigo);

            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.DataHora)
                .IsRequired();
            Property(t => t.CodigoUsuario)
                .IsRequired();

            Property(t => t.Codigo).HasColumnName("CODIGO");
            // No IsRequired is set for CodigoDemanda or CodigoTarefa, so whether each can be null
            // follows its property type.
            Property(t => t.CodigoDemanda).HasColumnName("CODIGO_DEMANDA");
            Property(t => t.CodigoTarefa).HasColumnName("CODIGO_TAREFA");
            Property(t => t.DataHora).HasColumnName("DATAHORA");
            Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            Property(t => t.MotivoAlteracoes).HasColumnName("MOTIVOALTERACOES");
        }
    }
}
