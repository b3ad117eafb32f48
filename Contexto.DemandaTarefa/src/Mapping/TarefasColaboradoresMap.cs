/*
 * Maps task collaborator records to TAREFAS_COLABORADORES in the Firebird schema. It has the same
 * shape as DemandasColaboradoresMap, with a database-generated key, but each record belongs to a
 * task instead of a demand.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.DemandaTarefa.Entidades;

namespace Contexto.DemandaTarefa.Mapping
{
    public class TarefasColaboradoresMap : EntityTypeConfiguration<TarefaColaborador>
    {
        public TarefasColaboradoresMap()
        {
            HasKey(t => t.Codigo);

            ToTable("TAREFAS_COLABORADORES", "Firebird");
            Property(t => t.Codigo)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Codigo).HasColumnName("CODIGO");
            Property(t => t.CodigoTarefa).HasColumnName("CODIGO_TAREFA");
            Property(t => t.MatriculaColaborador).HasColumnName("MATRICULA_COLABORADOR");
            Property(t => t.NomeColaborador).HasColumnName("NOME_COLABORADOR");
            Property(t => t.DataHora).HasColumnName("DATA_HORA");
            // TipoAcao is stored in the TIPO column, not a column named after the property.
            Property(t => t.TipoAcao).HasColumnName("TIPO");
            Property(t => t.Guid).HasColumnName("GUID");

            // Required one-to-many: each record needs an existing task through CodigoTarefa and
            // appears in that task's ColaboradoresTarefa collection.
            HasRequired(a => a.Tarefa)
                .WithMany(o => o.ColaboradoresTarefa)
                .HasForeignKey(c => c.CodigoTarefa);
        }
    }
}
